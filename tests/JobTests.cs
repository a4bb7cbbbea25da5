using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test drives the start with a user's lines; the stand-in's state is static, so they run one at a time.</summary>
public class JobTests
{
    public JobTests() => Start.Begin();

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Start.Do(line);
    }

    static GameObject Get(string name) => Engine.objects.First(o => o.name == name);

    [Fact]
    public void MenuOpensTheModelAndTheVideo()
    {
        Run("click MenuButton");
        Assert.NotNull(GameObject.Find("Main(Clone)"));
    }
}
