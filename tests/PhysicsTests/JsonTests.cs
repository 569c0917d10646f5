/*
 * Checks that the JSON class parses text into a tree that can be read through indexers and typed
 * getters with fallback defaults, then printed compactly. It also checks that printing with the
 * true flag and parsing again gives back the same compact text. Malformed input must throw
 * FormatException in one constructor form and give an empty NULL node in the plain one.
 */
using System;
using Xunit;

namespace PhysicsTests;

public class JsonTests
{
    [Fact]
    public void ParsedTextPrintsBackAndReparsesToTheSameTree()
    {
        const string text = " { \"a\" : [1, -2.5e3, true, null, {}], \"s\": \"q\\\"\\\\\\n\\u0041\", \"o\": {\"n\": 0.125, \"b\": false} } ";
        var json = new JSON(text);

        Assert.Equal(new[] { "a", "s", "o" }, json.keys);
        // The exponent form -2.5e3 is read as -2500 and prints back as -2500.
        Assert.Equal(-2500, json["a"][1].n);
        Assert.True(json["a"][2].b);
        Assert.Equal(JSON.Type.NULL, json["a"][3].type);
        Assert.Equal("q\"\\\nA", json["s"].str);
        Assert.Equal(0.125, json["o"].GetDouble("n"));
        Assert.False(json["o"].GetBool("b", true));
        Assert.Equal(7, json.GetInt("missing", 7));
        // A missing key yields a node that converts to false.
        Assert.False(json["missing"]);

        string printed = json.Print();
        Assert.Equal("{\"a\":[1,-2500,true,null,{}],\"s\":\"q\\\"\\\\\\nA\",\"o\":{\"n\":0.125,\"b\":false}}", printed);
        Assert.Equal(printed, new JSON(json.Print(true)).Print());
    }

    [Theory]
    [InlineData("{\"a\":1,")]
    [InlineData("[1 2]")]
    [InlineData("{\"a\":\"open}")]
    [InlineData("{} x")]
    public void MalformedTextThrowsWhenStrictAndIsNullOtherwise(string text)
    {
        // The four cases are a trailing comma, a missing comma, an unterminated string and
        // trailing text, and each must throw with the fourth argument true.
        Assert.Throws<FormatException>(() => new JSON(text, -2, false, true));
        var lenient = new JSON(text);
        Assert.Equal(JSON.Type.NULL, lenient.type);
        Assert.Empty(lenient.keys);
    }
}
