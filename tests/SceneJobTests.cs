/*
 * Runs Normals, PlaneController and Item through the frame loop, with frames of 0.25 s, on the
 * clean scene that SceneTest gives each test. It then checks the mesh, the flight values, the
 * PlayerPrefs keys and the transform they leave. Input and prefs are set directly before the
 * frames they should affect.
 */
using UnityEngine;
using Xunit;

public class SceneJobTests : SceneTest
{
    [Fact]
    public void NormalsMakesTheMeshDoubleSided()
    {
        var mesh = new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1) },
            uv = new Vector2[3],
            normals = new[] { Vector3.up, Vector3.up, Vector3.up },
            triangles = new[] { 0, 1, 2 }
        };
        var wing = new GameObject("Wing");
        wing.AddComponent<MeshFilter>().mesh = mesh;
        wing.AddComponent<Normals>();

        Frames(1);

        Assert.Equal(6, mesh.vertices.Length);
        Assert.Equal(-Vector3.up, mesh.normals[3]);
        // With six vertices, normal 3 pointing down, and a second triangle 3, 5, 4 whose swapped
        // last two indices reverse the winding of 0, 1, 2, the mesh gets a face that shows from
        // below.
        Assert.Equal(new[] { 0, 1, 2, 3, 5, 4 }, mesh.triangles);
    }

    [Fact]
    public void PlaneSmoothsSpeedSteersOnSpaceAndBanksAwayFromGround()
    {
        new GameObject("Ground").layer = 8;
        var plane = Add<PlaneController>();
        plane.transform.position = new Vector3(0, 4, 0);
        plane.speed = 10;
        plane.sensitivity = 1;
        // 1 << 8 is 256, the bit for layer 8, so Raycast counts the Ground object at height 0.
        plane.mask = 1 << 8;
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", 1);
        Input.SetKey(KeyCode.Space, false);

        Frames(1);
        Assert.InRange(plane.actualSpeed, 0.1f, 1f);
        Frames(100);
        Assert.InRange(plane.actualSpeed, 9.9f, 10f);
        Assert.Equal(0, plane.pitch);

        Input.SetKey(KeyCode.Space, true);
        Frames(1);
        Assert.Equal(1, plane.pitch);
        Assert.Equal(0, plane.roll);
        Assert.InRange(plane.yaw, -80f, -79f);

        plane.transform.position = new Vector3(0, 7, 0);
        Frames(1);
        Assert.Equal(-45, plane.roll);
        Assert.NotEqual(Quaternion.identity, plane.transform.rotation);

        Input.SetAxis("Vertical", -1);
        Frames(100);
        Assert.Equal(0, plane.actualSpeed);
    }

    [Fact]
    public void ShipUnlocksTriesPopsAndSpins()
    {
        var ship = Add<Item>();
        ship.id = 7;
        // The prefs keys are Ship7 and Try7; with coinsRequired 0, the ship reads as unlocked even
        // before Ship7 is set.
        Assert.True(ship.Unlocked);
        ship.coinsRequired = 300;
        Assert.False(ship.Unlocked);
        PlayerPrefs.SetInt("Ship7", 1);
        Assert.True(ship.Unlocked);
        ship.Unlocked = true;
        Assert.Equal(1, PlayerPrefs.GetInt("Ship7"));
        Assert.Equal(0, ship.coinsRequired);
        Assert.False(ship.TryNotPossible);
        PlayerPrefs.SetInt("Try7", 1);
        Assert.True(ship.TryNotPossible);

        Frames(1);
        ship.TogglePop(1);
        Frames(3);
        Assert.Equal(2.5f, ship.transform.localScale.x, 3);
        ship.TogglePop(0);
        Frames(3);
        Assert.Equal(1f, ship.transform.localScale.y, 3);

        ship.OnUnlock();
        // 0.3827 is sin 22.5°, the y part of a 45° turn about the y axis.
        Assert.Equal(0.3827f, ship.transform.rotation.y, 3);
    }
}
