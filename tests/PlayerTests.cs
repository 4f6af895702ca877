/*
 * Checks the first-person controls on level 1: touch turn and walk buttons found by screen
 * position, mouse turning with the camera pitch clamp, cursor lock on Escape and click, and a
 * touch drag fed directly into MouseLook. Commands take the forms "touch id phase x y" and "wait
 * n".
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class PlayerTests : GameTest
{
    readonly Transform player;

    public PlayerTests()
    {
        StartLevel(1);
        player = Scenes.maze.player;
    }

    [Fact]
    public void TurnButtonsTurnThePlayerWhileTouched()
    {
        // A touch at (400,100) turns right at 2 degrees a step: 18 degrees while held, and only 2
        // more after release.
        Run("touch 0 Began 400 100", "wait 9");
        Assert.Equal(18, player.localEulerAngles.y, 2);

        Run("touch 0 Ended 400 100", "wait 5");
        Assert.Equal(20, player.localEulerAngles.y, 2);

        // A touch at (100,100) turns left; 22 degrees back from 20 wraps round to 358.
        Run("touch 0 Began 100 100", "wait 10", "touch 0 Ended 100 100");
        Assert.Equal(358, player.localEulerAngles.y, 2);
    }

    [Fact]
    public void WalkButtonsWalkAlongTheFacingUntilAWallStops()
    {
        float cell = player.position.x;
        // A touch at (1700,400) walks forward along +z at 0.1 a frame, so 5 frames move 0.5.
        Run("touch 0 Began 1700 400", "wait 5");
        Assert.Equal(cell + 0.5f, player.position.z, 3);
        Run("touch 0 Ended 1700 400");

        // A touch at (1700,100) walks backward; 100 frames would cover 10 units, but a wall stops
        // the player just past half a cell, and x stays the same.
        Run("touch 1 Began 1700 100", "wait 100", "touch 1 Ended 1700 100");
        Assert.InRange(player.position.z, cell / 2 + 0.5f, cell / 2 + 0.6f);
        Assert.Equal(cell, player.position.x, 3);

        float z = player.position.z;
        // While touch 2 stays held elsewhere, touch 3 presses forward and then slides off the
        // button before it ends; the player must advance only 0.2.
        Run("touch 2 Began 1000 900", "touch 3 Began 1700 400", "touch 3 Moved 1000 400", "touch 3 Ended 1000 400", "wait 10");
        Assert.Equal(z + 0.2f, player.position.z, 3);
    }

    [Fact]
    public void MouseTurnsThePlayerAndTheCameraNeverPitchesPastTheClamp()
    {
        // A Mouse X of 1 turns the player 2 degrees in one frame.
        CrossPlatformInputManager.SetAxis("Mouse X", 1);
        Run("frame");
        Assert.Equal(2, player.localEulerAngles.y, 2);

        // Even after 100 frames of Mouse Y at -1, the camera must still look level along the
        // player's facing.
        CrossPlatformInputManager.SetAxis("Mouse Y", -1);
        Run("wait 100");
        Vector3 camera = Camera.main.transform.forward, facing = player.forward;
        Assert.Equal(facing.x, camera.x, 3);
        Assert.Equal(0, camera.y, 3);
        Assert.Equal(facing.z, camera.z, 3);

        Run("key Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Run("click");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TouchDragTurnsByTheScreenAndHoldsThePitchUnder65()
    {
        // NotLookRotation is called directly with 0 between the two touch phases. A drag of 480
        // pixels right and 1080 down yields a yaw of 45 degrees, with the pitch held at the
        // 65-degree limit.
        MouseLook look = player.GetComponent<FirstPersonController>().m_MouseLook;
        Transform camera = Camera.main.transform;
        Input.SetTouch(0, TouchPhase.Began, new Vector2(1000, 500));
        look.NotLookRotation(player, camera, 0);
        Input.SetTouch(0, TouchPhase.Moved, new Vector2(1480, -580));
        look.NotLookRotation(player, camera, 0);

        Assert.Equal(45, player.localEulerAngles.y, 2);
        Assert.Equal(65, camera.localEulerAngles.x, 2);
    }
}
