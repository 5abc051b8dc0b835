/*
 * Plays the swing game through Host.Play and HostSession and checks how the swing responds to the
 * arrows, the shoe's flight, the stage count and the result screen. Two components are also tested
 * on their own: UICamera's target following and Character_spr's sprite steps. The swing angle is
 * read from the turned value in each where line, so holding with, against or without the swing's
 * motion is compared after one shared starting script. Space launches a shoe from a fixed spawn
 * point, and once it has landed and three seconds pass, the next stage begins.
 */
using Play;
using SwingJump;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SwingJumpTest
{
    [Fact]
    public void AnArrowStartsTheSwingPushingWithItAddsSpeedAndAgainstItBrakes()
    {
        // after a second of pushing right the swing is on its way back (moving left) at 10.7°
        const string start = "click OnStartButton\nwait 1\nwhere Character\nhold RightArrow 1\nwhere Character\n";
        // Each call replays the same start script, so the angles that follow can be compared:
        // left, with the motion, carries it past zero to 357.2 (that is -2.8), no input reaches 1,
        // and right, against it, only 2.4.
        Assert.Contains("Character at (-1.98, -0.5) size (200, 300) sprite", Host.Play("SwingJump", start));
        Assert.Contains("turned 10.7 ", Host.Play("SwingJump", start));
        Assert.Contains("turned 357.2 ", Host.Play("SwingJump", start + "hold LeftArrow 0.3\nwhere Character"));
        Assert.Contains("turned 1 ", Host.Play("SwingJump", start + "wait 0.3\nwhere Character"));
        Assert.Contains("turned 2.4 ", Host.Play("SwingJump", start + "hold RightArrow 0.3\nwhere Character"));
    }

    [Fact]
    public void ShoesFlyThenTheNextStageStartsAndTheResultShowsTheLastDistance()
    {
        string output = Host.Play("SwingJump", @"
click OnStartButton
press Space
where Shoes
where World
wait 1
where World
hold RightArrow 1
hold LeftArrow 1
hold RightArrow 0.9
press Space
where Shoes
press Space
where Shoes
wait 3.8
where Shoes
wait 3
where Shoes
where Character
hold LeftArrow 1
press Space
wait 2
where Shoes
wait 3
click OnResultButton
look
click OnResetButton
look
click OnStartButton
click OnResultButton
look");
        // Space does nothing before the swing starts; the canvas eases opposite the character
        Assert.Contains("> where Shoes\nerror: no active object Shoes\n> where World\nWorld at (91.9, 22.97)", output);
        // A second later the World offset has grown from (91.9, 22.97) to (398.34, 99.58) as it
        // keeps easing.
        Assert.Contains("World at (398.34, 99.58)", output);
        // a shoe flies from the spawn point (0, 100), one a swing, and stops below -500
        Assert.Contains("> where Shoes\nShoes at (31.1, 121.7) size", output);
        Assert.Contains("> where Shoes\nShoes at (93.3, 164.25) size", output);
        Assert.Contains("Shoes at (5660.37, -526.7)", output);
        // three seconds later it is gone and the character is at rest for the next stage
        Assert.Contains("> where Shoes\nerror: no active object Shoes\n> where Character\nCharacter at (-0, -0) size (200, 300) sprite", output);
        // the second lands 1277.9 from its launch point: the result shows that one, in whole units
        Assert.Contains("Shoes at (1277.9, -501.61)", output);
        // The distance text shows 1277 for a landing at x 1277.9, so the fraction is dropped
        // rather than rounded.
        Assert.Contains("StageText: Stage 3\nDistanceText: 1277m만큼 신발을 날렸어요!\n[OnResetButton]", output);
        Assert.Contains("> look\nTitle: 그네뛰기\n[OnStartButton]\n[OnManualButton]\n", output);
        // a new game starts again at stage 1 with no distance
        Assert.EndsWith("StageText: Stage 1\nDistanceText: 0m만큼 신발을 날렸어요!\n[OnResetButton]\n", output);
    }

    [Fact]
    public void ShoesLeaveFromTheSpawnPointWhereverTheCameraIs()
    {
        // The same jump runs once as a plain Play and once after moving the UICamera to (0, 0,
        // -10); the two final where lines must match, so the shoe's start does not depend on the
        // camera's position.
        const string jump = "click OnStartButton\nhold RightArrow 0.5\npress Space\nwhere Shoes";
        string overlayLike = Host.Play("SwingJump", jump);
        using var session = new HostSession("SwingJump");
        Object.FindObjectOfType<UICamera>().transform.position = new Vector3(0, 0, -10);
        string output = session.Run(jump);
        Assert.EndsWith("> where Shoes\nShoes at (0.35, 98.04) size (60, 40) sprite Shoes\n", overlayLike);
        Assert.Equal(overlayLike.Substring(overlayLike.LastIndexOf("> where")), output.Substring(output.LastIndexOf("> where")));
    }

    [Fact]
    public void UICameraFollowsItsTargetUpwardOnlyAndResets()
    {
        var host = new Host("SwingJump");
        var camera = Object.FindObjectOfType<UICamera>();
        var target = Kit.Obj("Target", null, -500, -300);
        camera.SetTarget((RectTransform)target.transform);
        host.Wait(2);
        // The target starts below the camera: after two seconds the camera has moved toward its x
        // but stays at y 540, so it does not follow downward.
        Assert.Equal("(-496.9, 540)", ((Vector2)camera.transform.position).ToString());
        target.transform.position = new Vector3(-500, 900);
        host.Wait(2);
        // Raising the target to 900 pulls the camera up to 899.24 in two seconds, and ResetCamera
        // brings it back to (960, 540) within one second.
        Assert.Equal("(-499.99, 899.24)", ((Vector2)camera.transform.position).ToString());
        camera.ResetCamera();
        host.Wait(1);
        Assert.Equal(new Vector3(960, 540), camera.transform.position);
    }

    [Fact]
    public void CharacterSpritesStepWithTheArrowsOnlyAfterPlayStart()
    {
        var host = new Host("SwingJump");
        host.Execute("click OnStartButton");
        var sprites = Object.FindObjectOfType<Character_spr>();
        Image image = sprites.GetComponent<Image>();
        host.Execute("hold LeftArrow 0.5");
        // Before PlayStart the arrows leave the default sprite; after it the sprite is swing4, a
        // right then left push steps it to swing3, and 1.5 seconds without input bring it back to
        // swing4.
        Assert.Equal("Character_spr", image.sprite.name);
        sprites.PlayStart();
        Assert.Equal("swing4", image.sprite.name);
        host.Execute("hold RightArrow 0.2");
        host.Execute("hold LeftArrow 0.2");
        Assert.Equal("swing3", image.sprite.name);
        host.Wait(1.5f);
        Assert.Equal("swing4", image.sprite.name);
    }
}
