/*
 * Checks target practice: hits during the 15 s game move the target and count toward a final score
 * shown with accuracy, and hits after the timer are ignored.
 */
using UnityEngine;
using Xunit;

public class TargetTests
{
    public TargetTests() => Host.Reset();

    [Fact]
    public void Targets_count_hits_for_15_s_then_show_the_score_and_the_star()
    {
        var target = Make.TargetPractice();
        var (game, star) = (target.lul, target.lul.Star);
        var bullet = Make.Thing("Bullet", 1000, 0, 0.1f, "bullets");
        Host.Frame();
        game.StartGame();
        Host.Frame();
        Assert.False(star.activeSelf);

        // Two shots miss; the player's gun counts every shot.
        game.totalbullets += 2;
        for (int shot = 1; shot <= 2; shot++)
        {
            // Each shot that hits is counted too, making 4 bullets for 2 boxes.
            game.totalbullets++;
            var spot = target.transform.position;
            // The bullet placed on the target for one frame counts a hit and moves the target,
            // which the next assert checks.
            bullet.transform.position = spot;
            Host.Frame();
            Make.MoveTo(bullet.transform, 1000, 0);
            Assert.NotEqual(spot, target.transform.position);
        }
        Assert.Contains("Boxes hit: 2\n Bullets used:4", game.Timer.text);

        Host.Run(15);
        // Accuracy 2 of 4 = 50%, score 50 × 2 = 100, and the star appears.
        Assert.EndsWith("Accuracy: 50% \n Score: (Accuracy * boxes hit) = 100", game.Timer.text);
        Assert.True(star.activeSelf);
    }

    [Fact]
    public void Hits_after_the_timer_do_not_count()
    {
        var target = Make.TargetPractice();
        var game = target.lul;
        Host.Frame();
        game.StartGame();
        // 15.1 s passes the 15 s limit, so a bullet on the target afterwards leaves boxhit at 0.
        Host.Run(15.1f);
        Make.Thing("Bullet", 0, 0, 0.1f, "bullets").transform.position = target.transform.position;
        Host.Frame();
        Assert.Equal(0, game.boxhit);
    }
}
