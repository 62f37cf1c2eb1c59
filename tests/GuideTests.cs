using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    static readonly string[] Girls = { "爱丽莎", "托托莉.苏菲尔", "莉莉丝", "泰蕾莎", "克蕾雅", "圣女贞德", "瓦尔基里" };
    static readonly string[] Boys = { "奥丁", "里昂扎布德", "刹琪斯", "布兰奇", "因菲雷琪", "萨菲罗斯", "克劳德" };

    static string Name(Host host)
    {
        string line = host.Look("NameLab");
        // The label's text lies between the first quote and the trailing quote and newline.
        return line.Substring(line.IndexOf('"') + 1).TrimEnd('\n', '"');
    }

    // A new save goes from the title to hero creation; the chosen sex and name are saved and MainS loads.
    [Theory]
    [InlineData("Female ", 2, "008")]
    [InlineData("Male", 1, "007")]
    public void TheChosenHeroIsSavedAndTheMainSceneLoads(string toggle, int sex, string code)
    {
        Host host = new Host(3);
        host.Start();
        host.Execute("click Title");
        host.Execute("wait 1.5");
        Assert.Equal("Guide", host.Scene);
        host.Execute("wait 2.5");
        Assert.Contains("BtnClick/Hand", host.Look());
        string[] names = sex == 2 ? Girls : Boys;
        string hero = sex == 2 ? "herogirl" : "heroboy", other = sex == 2 ? "heroboy" : "herogirl";

        host.Execute("click " + toggle);
        string look = host.Look();
        Assert.Contains(hero + ": sprite", look);
        Assert.DoesNotContain(other, look);
        string first = Name(host);
        Assert.Contains(first, names);
        host.Execute("click RandName");
        string name = Name(host);
        Assert.Contains(name, names);
        // RandName must give a different name from the same list.
        Assert.NotEqual(first, name);

        host.Execute("click BtnYes");
        host.Execute("wait 3");
        Assert.Equal("MainS", host.Scene);
        Assert.Equal(sex, PlayerPrefs.GetInt("playersex", 0));
        // The name is saved URI-escaped.
        Assert.Equal(name, Uri.UnescapeDataString(PlayerPrefs.GetString("playername", "")));
        Assert.Equal("yes", PlayerPrefs.GetString("havehero", ""));
        // The sex is also sent to Android as its code.
        Assert.Contains(AndroidJavaObject.calls, c => c.SequenceEqual(new[] { "Sex", code }));
    }

    // A banned word (of two or of three letters) typed as the name, or a name with a banned word of three in it, is replaced; an ordinary name stays.
    [Fact]
    public void BannedNamesAreReplaced()
    {
        Host host = new Host(1);
        Engine.LoadScene("Guide");
        host.Frames(1);
        foreach (string banned in new[] { "混蛋", "王八蛋", "小王八蛋" })
        {
            host.Execute("type NameInput " + banned);
            Assert.Contains("NameInput: input \"包含敏感词汇\"", host.Look());
            Assert.Equal("包含敏感词汇", Name(host));
        }
        host.Execute("type NameInput 亚瑟");
        // A few frames pass so that any replacement would have shown.
        host.Frames(5);
        Assert.Contains("NameInput: input \"亚瑟\"", host.Look());
        host.Execute("type NameInput"); // no text: the field is cleared
        Assert.Contains("NameInput: input \"\"", host.Look());
    }
}
