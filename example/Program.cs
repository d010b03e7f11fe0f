// The start: it does the engine's part, building the scene in code and running its frames, and passes
// on the player's taps and keys as the scene's buttons would.
using System;
using UnityEngine;

var services = new GameObject("Services");
services.AddComponent<Stats>();
var game = services.AddComponent<GameManager>();
// The panel must be set before the first frame, since GameManager's Start copies its position as
// the rest point that MoveUI offsets from.
game.ui = new GameObject("UI Panel").transform;
game.bannerHeight = 150;
var ads = services.AddComponent<AdManager>();
var leaderboards = services.AddComponent<Leaderboards>();

var ship = new GameObject("Ship").AddComponent<Item>();
ship.id = 3;
ship.coinsRequired = 250;
ship.itemName = "Falcon";

new GameObject("Ground").layer = 8;
var plane = new GameObject("Plane").AddComponent<PlaneController>();
plane.transform.position = new Vector3(0, 20, 0);
plane.speed = 30;
plane.sensitivity = 1;
// 1 << 8 is 256, the bit for layer 8, so Raycast treats Ground, at height 0, as the only ground
// under the plane starting at height 20.
plane.mask = 1 << 8;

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

// Each frame here is 0.1 s, so the 25 frames after the unlock give its coroutines 2.5 s to run.
void Frames(int count)
{
    for (int i = 0; i < count; i++)
        Engine.Frame(0.1f);
}

Frames(1);
Console.WriteLine($"Wing mesh: {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles");

// Called after the first frame so that every Start, including GameManager's copy of the rest
// position, has already run.
ads.Initialize(true);
Console.WriteLine("UI panel at " + game.ui.position);
ads.ShowInterstitial(() => Console.WriteLine("Interstitial callback"));
// Subscribe before showing, since Appodeal.show here runs the rewarded callbacks at once, inside
// the call.
ads.RewardedVideoCompleted += () => Console.WriteLine("Reward granted");
ads.ShowRewardedVideoAd();
services.SendMessage("OnApplicationFocus", true);

leaderboards.AddScoreToLeaderBorad(1200);
leaderboards.ShowLeaderBoard();

ship.Unlocked = true;
ship.OnUnlock();
Frames(25);
Console.WriteLine($"{ship.Name} unlocked: {ship.Unlocked}");
ship.TogglePop(1);
Frames(10);
Console.WriteLine("Ship scale " + ship.transform.localScale);
ship.TogglePop(0);
Frames(10);
Console.WriteLine("Ship scale " + ship.transform.localScale);

// Input keeps these values until they are changed, so they hold through all 30 frames.
Input.SetAxis("Vertical", 1);
Input.SetAxis("Horizontal", 0.5f);
Input.SetKey(KeyCode.Space, true);
Frames(30);
Console.WriteLine($"Plane: speed {plane.actualSpeed:F1}, yaw {plane.yaw:F1}, pitch {plane.pitch:F1}, roll {plane.roll:F1}");
