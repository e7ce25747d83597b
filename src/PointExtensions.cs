/*
 * Tests whether a WPF point lies inside a square box around another point, so each axis may differ
 * by up to the range, edges included.
 */
using System.Windows;
namespace BaseExtensions
{
    public static class PointExtensions
    {
        public static bool IsNear(this Point iPoint, Point iTestPoint, int iWithinRange)
        {
            if ((iPoint.X + iWithinRange >= iTestPoint.X) && (iPoint.X - iWithinRange <= iTestPoint.X) 
                && (iPoint.Y + iWithinRange >= iTestPoint.Y) && (iPoint.Y - iWithinRange <= iTestPoint.Y))
            {
                return true;
            }
            return false;
        }
    }
}
