/*
 * Tests the start-up scripts: DemoExpiryChecker sends DemoExpired only when it expires and its
 * date has passed, and ForceUnblock opens all seven level entries once a frame runs.
 */
using System;
using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
    private static Receiver Demo(bool expires, DateTime date)
    {
        GameObject demo = new GameObject("Demo");
        // Inactive while the date is set, so the checker's Awake sees it on SetActive(true); the
        // Receiver is added first so it is there to get the message, sent without any frame.
        demo.SetActive(false);
        Receiver receiver = demo.AddComponent<Receiver>();
        DemoExpiryChecker checker = demo.AddComponent<DemoExpiryChecker>();
        checker.expires = expires;
        checker.expiraryYear = date.Year;
        checker.expiraryMonth = date.Month;
        checker.expiraryDay = date.Day;
        demo.SetActive(true);
        return receiver;
    }

    [Fact]
    public void DemoExpiredIsSentOnlyWhenExpiringAndPassed()
    {
        Assert.Equal(new[] { "DemoExpired" }, Demo(true, DateTime.Today.AddDays(-1)).got);
        Assert.Empty(Demo(true, DateTime.Today.AddDays(1)).got);
        Assert.Empty(Demo(false, DateTime.Today.AddDays(-1)).got);
    }

    [Fact]
    public void ForceUnblockOpensEveryLevelOnStart()
    {
        GameObject progress = new GameObject("Progress");
        progress.AddComponent<ProgressController>();
        progress.AddComponent<ForceUnblock>();
        // ProgressController's Awake made every entry false, and ForceUnblock has not yet acted,
        // as no frame has run.
        Assert.All(ProgressController.levelProgress, Assert.False);

        Application.RunFrame(1f / 60);

        Assert.Equal(7, ProgressController.levelProgress.Length);
        Assert.All(ProgressController.levelProgress, Assert.True);
    }
}
