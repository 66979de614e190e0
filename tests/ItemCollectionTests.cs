/*
 * Checks that ItemCollection hands out its items in priority order: lowest first by default, and
 * highest first when built descending. The order must hold past growth, removal, replacement,
 * update and cloning, and equal-priority items must still be told apart. Drain empties a
 * collection through Dequeue to expose that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ItemCollectionTests
{
    static List<int> Drain(ItemCollection<int> items)
    {
        var order = new List<int>();
        while (items.Count > 0)
        {
            order.Add(items.Dequeue());
        }
        return order;
    }

    [Fact]
    public void GivesItsItemsLowestFirstPastItsFirstCapacity()
    {
        // i * 37 % 41 for i in 0..39 gives 40 distinct values in shuffled order (0, 37, 33, 29,
        // ...).
        var values = Enumerable.Range(0, 40).Select(i => i * 37 % 41).ToList();
        var items = new ItemCollection<int>();
        foreach (var value in values)
        {
            items.Add(value);
        }

        Assert.Equal(values.OrderBy(v => v), Drain(items));
    }

    [Fact]
    public void GivesItsItemsHighestFirstWhenDescending()
    {
        var items = new ItemCollection<int>(Comparer<int>.Default, true, 5, 3, 8, 1, 9, 2);

        Assert.Equal(new[] { 9, 8, 5, 3, 2, 1 }, Drain(items));
    }

    [Fact]
    public void KeepsItsOrderThroughRemoveReplaceAtUpdateAndClone()
    {
        var items = new ItemCollection<int>(5, 3, 8, 1, 9, 2, 7, 4, 6);
        var expected = new List<int> { 5, 3, 8, 9, 2, 7, 6 };

        Assert.True(items.Remove(4));
        Assert.False(items.Remove(40));
        // ReplaceAt returns the item it displaced, and index 0 holds the smallest one, 1.
        Assert.Equal(1, items.ReplaceAt(0, 10));
        var last = items[items.Count - 1];
        Assert.Equal(last, items.ReplaceAt(items.Count - 1, 0));
        var second = items[1];
        Assert.True(items.Update(second, 11));
        Assert.False(items.Update(70, 12));
        var copy = items.Clone();
        // expected already lacks 4 and 1. Drop the two items that 0 and 11 replaced, then add the
        // three new values.
        expected.Remove(last);
        expected.Remove(second);
        expected.AddRange(new[] { 10, 0, 11 });
        expected.Sort();

        Assert.Equal(expected, Drain(items));
        Assert.Equal(expected, Drain(copy));
    }

    [Fact]
    public void FindsAnItemItselfAmongItemsOfEqualPriority()
    {
        // Both strings have length 2, so the comparer ranks them equal. IndexOf and Remove must
        // still find the exact item, and "ef" is absent.
        var items = new ItemCollection<string>(Comparer<string>.Create((a, b) => a.Length.CompareTo(b.Length)), false, "ab", "cd");

        Assert.Equal(-1, items.IndexOf("ef"));
        Assert.True(items.Remove("cd"));
        Assert.Equal("ab", items.Dequeue());
    }
}
