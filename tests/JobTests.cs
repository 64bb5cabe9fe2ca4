using UnityEngine;
using Xunit;

// the engine stand-in is static: one test at a time, each on a fresh scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() { Scene.start(); }

    [Fact]
    public void J5_near_miss_raises_the_combo()
    {
        Commands.run("click Play");
        Commands.run("wait 3");
        Commands.run("pass NearMiss");
        Assert.Equal(1, Movement.combo);
    }
}
