/*
 * Checks that JSON.Parse gives nodes whose Value returns every scalar as text, numbers and
 * booleans included, and that truncated input throws a JsonException.
 */
using System.Text.Json;
using Umeng;
using Xunit;

public class JsonTests : GameTest
{
    [Fact]
    public void ParsedNodeReadsBackKeysPositionsAndValues()
    {
        JSONNode node = JSON.Parse("{\"order\": \"a-1\", \"items\": [10, \"金币\", {\"paid\": true}], \"price\": 2.5}");
        Assert.Equal("a-1", node["order"].Value);
        Assert.Equal("10", node["items"][0].Value);
        Assert.Equal("金币", node["items"][1].Value);
        Assert.Equal("true", node["items"][2]["paid"].Value);
        Assert.Equal("2.5", node["price"].Value);
    }

    [Fact]
    public void MalformedTextThrowsTheParsersError()
    {
        // ThrowsAny also accepts exception types derived from JsonException.
        Assert.ThrowsAny<JsonException>(() => JSON.Parse("{\"order\": "));
    }
}
