using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void Timer_RoundsUpToTheFullMinute()
    {
        GameObject clock = new GameObject("TimeCountDown");
        TimeCountDown countDown = clock.AddComponent<TimeCountDown>();
        countDown.timer = new GameObject("Timer").AddComponent<Text>();
        countDown.Play = true;
        countDown.totalTime = 59.6f + Time.deltaTime;
        Engine.Frame();
        Assert.Equal("01:00", countDown.timer.text);
    }
}
