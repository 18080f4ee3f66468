using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLoadSetsTheVolumeSavesAndLoadsTheMenu()
    {
        Host.Reset();
        string file = Path.GetTempFileName();
        PlayerPrefs.Load(file);
        int asked = -1;
        Host.SceneLoader = level => asked = level;
        new GameObject("FirstLoad").AddComponent<FirstLoad>();
        Host.Frame();
        Assert.Equal(1, asked);
        PlayerPrefs.Load(file);
        Assert.Equal(1f, PlayerPrefs.GetFloat("AudioV"));
    }

}
