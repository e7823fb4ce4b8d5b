/*
 * For each language code, loads a scene holding only an XMLParser and draws questions and texts
 * from it. A separate test checks the rival names the parser picks against the NameList XML.
 */
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>The shipped data, read through XMLParser as a race reads it, for every language offered.</summary>
public class DataTests : GameRun
{
    [Theory]
    [InlineData("_en")] [InlineData("_en2")] [InlineData("_ar")] [InlineData("_es")] [InlineData("_it")] [InlineData("_fr")]
    [InlineData("_de")] [InlineData("_pt")] [InlineData("_ru")] [InlineData("_swe")] [InlineData("_zh")] [InlineData("_ko")]
    [InlineData("_jp")] [InlineData("_srb")] [InlineData("_po")] [InlineData("_tur")]
    public void EveryQuestionFileAndTextFileOfALanguageLoads(string code)
    {
        Boot();
        // A fixed seed makes the question draws repeat from run to run.
        Engine.Seed(7);
        JeziciAnimacije.izabraniJezik = code;
        // The Play scene is replaced by a camera that carries only the parser, so its data is read
        // without the rest of a race.
        Engine.Scenes.Register("Play", () => new GameObject("Main Camera").AddComponent<XMLParser>());
        Engine.Scenes.LoadNow("Play");
        Engine.Step();
        var parser = Engine.Script<XMLParser>("Main Camera");
        for (int tezina = 1; tezina <= 3; tezina++)
        {
            var types = new HashSet<string>();
            for (int i = 0; i < 60; i++)
            {
                string[] q = parser.returnQuestion(tezina);
                types.Add(q[0]);
                Assert.Equal(7, q.Length);
                Assert.All(q, f => Assert.False(string.IsNullOrWhiteSpace(f)));
                Assert.Equal(4, q.Skip(2).Take(4).Distinct().Count());
            }
            // Sixty draws at each difficulty must cover all six question types.
            Assert.Equal(6, types.Count);
        }
        Assert.All(parser.retunrGameTexts(), t => Assert.False(string.IsNullOrWhiteSpace(t)));
        Assert.All(parser.retunrMenuTexts(), t => Assert.False(string.IsNullOrWhiteSpace(t)));
    }

    [Fact]
    public void RivalNamesAreDistinctNamesFromTheList()
    {
        Boot();
        var parser = new GameObject("parser").AddComponent<XMLParser>();
        string list = Resources.Load("XMLs/NameList").ToString();
        for (int i = 0; i < 50; i++)
        {
            string[] names = parser.retunrNamesTexts();
            // Each call gives five different names, and each one appears as element text in the
            // list.
            Assert.Equal(5, names.Distinct().Count());
            Assert.All(names, n => Assert.Contains(">" + n + "<", list));
        }
    }
}
