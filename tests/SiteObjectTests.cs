using UnityEngine;
using Xunit;

// The site's props, each built as a level would hold it.
public class SiteObjectTests : Play
{
    [Fact]
    public void Effects()
    {
        KunaiRotation kunai = new GameObject("Kunai").AddComponent<KunaiRotation>();
        (kunai.xSpeed, kunai.zSpeed) = (90, 30);
        GameObject tyre = new GameObject("Tyre");
        tyre.transform.eulerAngles = new Vector3(0, 0, 40);
        TyreRotation cover = new GameObject("Cover").AddComponent<TyreRotation>();
        cover.Tyre = tyre;
        Light flash = new GameObject("Flash").AddComponent<Light>();
        flash.gameObject.AddComponent<lightScript>();
        Light glow = new GameObject("Glow").AddComponent<Light>();
        glow.gameObject.AddComponent<lightScriptLong>();

        Host.Frame(0.5f);
        Assert.Equal(new Vector3(45, 0, 15), kunai.transform.eulerAngles);
        Assert.Equal(tyre.transform.eulerAngles, cover.transform.eulerAngles);
        Assert.Equal(7 - 2 * 49 * 0.0001f, flash.intensity, 4);
        Assert.Equal(5 - 2 * 25 * 0.00005f, glow.intensity, 4);
        for (int frame = 0; frame < 15; frame++) Host.Frame(0.01f);
        Assert.False(flash);
        Assert.True(glow);
        for (int frame = 0; frame < 30; frame++) Host.Frame(0.01f);
        Assert.False(glow);
    }
}
