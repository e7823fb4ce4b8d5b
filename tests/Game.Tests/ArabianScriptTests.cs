/*
 * Checks that a ReorderTexts broadcast with Arabic chosen reverses every line of a TextMesh and
 * centres it, and that a direct call under English keeps the reversed text but sets left
 * alignment.
 */
using EngineStandIn;
using UnityEngine;
using Xunit;

public class ArabianScriptTests : GameRun
{
    [Fact]
    public void ArabicReversesEachLineAndOtherLanguagesRestoreTheAlignment()
    {
        Boot();
        var label = new GameObject("label");
        var text = label.AddComponent<TextMesh>();
        var script = label.AddComponent<ArabianScript>();
        text.text = "abc\nde";
        JeziciAnimacije.izabraniJezik = "_ar";
        label.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
        Assert.Equal("cba\ned", text.text);
        Assert.Equal(TextAlignment.Center, text.alignment);
        JeziciAnimacije.izabraniJezik = "_en";
        script.ReorderTexts();
        Assert.Equal("cba\ned", text.text);
        Assert.Equal(TextAlignment.Left, text.alignment);
    }
}
