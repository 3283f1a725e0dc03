/*
 * Drives scene 1 through Play's helpers and checks what the scripts leave behind: pedal prefs, the
 * sound buttons and volume, camera angles, the cursor state, the chain of skid marks and the
 * game-over path.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Scene 1: the pedals, in-level sound, mouse look, cursor lock, skid trail and stray animals.
public class ControlsTests
{
    [Fact]
    public void PedalsSaveTheirInput()
    {
        // Race saves race as 1 and Reverse as -1; after releasing Reverse and pressing Brake, race
        // reads 0 and brake 1, and releasing Brake puts brake back to 0.
        Field(1, "press Race");
        Assert.Equal(1f, PlayerPrefs.GetFloat("race"));
        Do("release Race\npress Reverse");
        Assert.Equal(-1f, PlayerPrefs.GetFloat("race"));
        Do("release Reverse\npress Brake");
        Assert.Equal(0f, PlayerPrefs.GetFloat("race"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("brake"));
        Do("release Brake\ntap Cam");
        Assert.Equal(0f, PlayerPrefs.GetFloat("brake"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("cam"));
    }

    [Fact]
    public void InLevelSoundFollowsTheSavedVolumeAndItsButtons()
    {
        // A saved vol of 1 is the muted state, with Off shown and volume 0; each sound button
        // flips both the pref and the volume.
        Field(1, "tap Go\ntap Pause", ("vol", 1));
        Assert.True(Shown("Off") && !Shown("On") && AudioListener.volume == 0f);
        Do("tap \"Sound On\"");
        Assert.True(Shown("On") && !Shown("Off") && AudioListener.volume == 1f);
        Assert.Equal(0, PlayerPrefs.GetInt("vol"));
        Do("tap \"Sound Off\"");
        Assert.True(Shown("Off") && !Shown("On") && AudioListener.volume == 0f);
        Assert.Equal(1, PlayerPrefs.GetInt("vol"));
        // This Field call passes no vol, and the scene opens unmuted even though vol was left at 1
        // just above.
        Field(1, "tap Go\ntap Pause");
        Assert.True(Shown("On") && AudioListener.volume == 1f);
    }

    [Fact]
    public void MouseAxesTurnTheCameraWithThePitchHeld()
    {
        Field(1, "axis \"Mouse X\" 2");
        Assert.Equal(30f, Get<Transform>("Camera 1").localEulerAngles.y, 3);
        // Holding Mouse Y at 1 for a second stops the pitch at 300, which is -60 in the 0 to 360
        // form of Euler angles, and holding -3 stops it at 60.
        Do("axis \"Mouse X\" 0\naxis \"Mouse Y\" 1\nwait 1");
        Assert.Equal(300f, Get<Transform>("Camera 1").localEulerAngles.x, 3);
        Do("axis \"Mouse Y\" -3\nwait 1");
        Assert.Equal(60f, Get<Transform>("Camera 1").localEulerAngles.x, 3);
    }

    [Fact]
    public void MouseLockHidesAndLocksTheCursor()
    {
        MouseLock.MouseLocked = true;
        Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
        MouseLock.MouseLocked = false;
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
    }

    [Fact]
    public void SkidTrailLaysChainedMarksOnTheGroundUnderTheWheel()
    {
        Field(1, "wait 0.2", ("FinalRoll", "true"));
        var marks = Object.FindObjectOfType<RCC_Skidmarks>().marks;
        Assert.True(marks.Count >= 10);
        Assert.Equal(-1, marks[0].previous);
        Vector3 wheel = Get<Transform>("Wheel").position;
        for (int i = 1; i < marks.Count; i++)
        {
            Assert.Equal(i - 1, marks[i].previous);
            // Each mark after the first sits at the wheel's x and z at height 0.02, compared by
            // its text form.
            Assert.Equal(new Vector3(wheel.x, 0.02f, wheel.z).ToString(), marks[i].position.ToString());
        }
        Assert.True(marks.All(m => m.normal.y == 1f));
    }

    [Fact]
    public void OnlyThePlayerTouchingTheStrayCowEndsTheGame()
    {
        Field(1, "touch \"Stray Cow\" \"CowPulling (1)\"");
        Assert.True(!Shown("Game Over") && Shown("RCCCanvas") && !AudioListener.pause);
        // Only the Player's touch ends the game: Game Over shows, the driving canvas hides and
        // audio pauses, and Home afterwards unpauses it.
        Do("touch Player \"Stray Cow\"");
        Assert.True(Shown("Game Over") && !Shown("RCCCanvas") && AudioListener.pause);
        Do("tap Go\ntap Pause\ntap Home");
        Assert.True(Shown("Main") && !AudioListener.pause);
    }
}
