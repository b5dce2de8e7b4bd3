using System;
using Xunit;

public class RuleTests
{
    [Fact]
    public void QuoteExistsForEachIndexTheLoadingScreenDraws()
    {
        for (int i = 1; i <= 29; i++)
        {
            Quote quote = new Quote(i);
            Assert.False(string.IsNullOrEmpty(quote.quote));
            Assert.False(string.IsNullOrEmpty(quote.author));
        }
        Assert.Throws<IndexOutOfRangeException>(() => new Quote(0));
        Assert.Throws<IndexOutOfRangeException>(() => new Quote(30));
    }
}
