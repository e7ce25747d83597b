/*
 * Unit tests for a comparer built from a key function, a square nearness check on points, and
 * InCompletionOrder. The task tests create unfinished completion sources and take the ordered list
 * before completing any of them. They then finish the sources out of index order. This proves the
 * output follows finishing order and not input position.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BaseExtensions;
using Xunit;

namespace BaseExtensions.Tests
{
    public class GenericEqualityComparerTests
    {
        [Fact]
        public void Distinct_ByHashFunction()
        {
            var comparer = GenericEqualityComparer<string>.Create(i_Str => i_Str.Length);
            // "cd" has the same length as "ab", so it is dropped as a duplicate.
            Assert.Equal(new[] { "ab", "abc" }, new[] { "ab", "cd", "abc" }.Distinct(comparer));
        }
    }

    public class PointExtensionsTests
    {
        [Fact]
        public void IsNear_SquareWithInclusiveEdges()
        {
            var origin = new Point(0, 0);
            Assert.True(origin.IsNear(new Point(5, 5), 5));
            // The opposite corner is also inside, because both edges are inclusive.
            Assert.True(origin.IsNear(new Point(-5, -5), 5));
            // Going past the limit on one axis alone is enough to fall outside.
            Assert.False(origin.IsNear(new Point(5.1, 0), 5));
            Assert.False(origin.IsNear(new Point(0, -5.1), 5));
        }
    }

    public class TaskExtensionsTests
    {
        [Fact]
        public void InCompletionOrder_YieldsResultsAsInputsFinish()
        {
            var sources = Enumerable.Range(0, 3).Select(i => new TaskCompletionSource<int>()).ToList();
            var ordered = sources.Select(i_Source => i_Source.Task).InCompletionOrder().ToList();
            // Nothing in the list is complete until an input finishes.
            Assert.All(ordered, i_Task => Assert.False(i_Task.IsCompleted));

            sources[2].SetResult(20);
            sources[0].SetResult(0);
            sources[1].SetResult(10);

            // Source 2 finished first, so its 20 lands at index 0.
            Assert.Equal(new[] { 20, 0, 10 }, ordered.Select(i_Task => i_Task.Result));
        }

        [Fact]
        public void InCompletionOrder_PassesOnFaultsAndCancellations()
        {
            var sources = Enumerable.Range(0, 2).Select(i => new TaskCompletionSource<int>()).ToList();
            var ordered = sources.Select(i_Source => i_Source.Task).InCompletionOrder().ToList();
            var failure = new InvalidOperationException("failed");

            sources[1].SetException(failure);
            sources[0].SetCanceled();

            // Source 1 failed first and lands at index 0, carrying the very same exception object
            // as its inner exception.
            Assert.Same(failure, ordered[0].Exception.InnerException);
            Assert.True(ordered[1].IsCanceled);
        }
    }
}
