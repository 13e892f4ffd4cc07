using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PropTests : GameTest
    {
        Player player;

        void BuildLevel()
        {
            Host.Build(() =>
            {
                EnemyStage.Build();
                player = EnemyStage.Player(new Vector3(0f, 0f, 0f));
            });
        }

        static GameObject Point(string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            return go;
        }

        static T Prop<T>(string name, Vector3 position) where T : Component
        {
            return Point(name, position).AddComponent<T>();
        }

        // E13: set pieces as the player sees them: the spike ball rises 15 in a second, an enemy emerges 1 unit over
        // its time, a coin pops up and is gone after 1 s, the chimney puffs every 2.5 s, the exclamation box
        // bounces each 1.2 s from 1 s on.
        [Fact]
        public void SetPiecesRiseEmergePopPuffAndBounce()
        {
            Host.Prefab("Prefabs/Smoke", () => new GameObject("Smoke").AddComponent<SpriteRenderer>().gameObject);
            BuildLevel();
            Prop<SpikeBallScript>("SpikeBall", new Vector3(5f, -10f, 0f));
            Prop<EnemyOut>("Out", new Vector3(6f, 0f, 0f)).time = 2f;
            EnemyOut sink = Prop<EnemyOut>("In", new Vector3(7f, 0f, 0f));
            sink.time = 2f;
            sink.isDown = true;
            Rigidbody2D coin = Prop<Rigidbody2D>("Coin", new Vector3(8f, 0f, 0f));
            coin.gameObject.AddComponent<GoldOut>();
            Prop<SmokeScript>("Chimney", new Vector3(9f, 5f, 0f)).profeb = Resources.Load<GameObject>("Prefabs/Smoke");
            RunExclamation box = Prop<RunExclamation>("Exclamation", new Vector3(10f, 2f, 0f));

            Host.Frame();
            Assert.True(coin.velocity.y > 0f);
            Assert.Single(Host.Objects("Smoke(Clone)"));
            Host.Run(0.9f);
            Assert.True(coin);
            Assert.Equal(new Vector3(10f, 2f, 0f), box.transform.position);
            Host.Run(0.6f);
            Assert.Equal(5f, GameObject.Find("SpikeBall").transform.position.y, 3);
            Assert.True(coin == null);
            Assert.True(box.transform.position.y > 3f);
            Host.Run(0.6f);
            Assert.Equal(1f, GameObject.Find("Out").transform.position.y, 3);
            Assert.Equal(-1f, sink.transform.position.y, 3);
            Host.Run(0.6f);
            Assert.True(box.transform.position.y > 3f);
            Host.Run(2.4f);
            Assert.Equal(3, Host.Objects("Smoke(Clone)").Length);
            Assert.Empty(Host.Exceptions);
        }

        // E13: the pad left of the house launches the player once, from a standstill; later touches do nothing.
        [Fact]
        public void LaunchPadLaunchesThePlayerOnce()
        {
            BuildLevel();
            HouseLeftBounce pad = Prop<HouseLeftBounce>("Pad", Vector3.zero);
            pad.gameObject.AddComponent<BoxCollider2D>();
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            body.velocity = new Vector2(-4f, -3f);
            Host.Frame();

            Host.Trigger(pad.gameObject, player.gameObject);
            Assert.Equal(0f, body.velocity.y);
            Assert.True(body.velocity.x > 0f);
            Vector2 launched = body.velocity;
            Host.Trigger(pad.gameObject, player.gameObject);
            Assert.Equal(launched, body.velocity);
            Assert.Empty(Host.Exceptions);
        }

        // E13: the house blows apart once it has turned to face the camera: its loose parts get 3D bodies and are
        // pushed away from the blast; parts with 2D colliders stay put.
        [Fact]
        public void HouseBlowsApartWhenItFacesTheCamera()
        {
            BuildLevel();
            HouseDestory house = Prop<HouseDestory>("House", Vector3.zero);
            house.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            house.top = Point("Top", Vector3.zero);
            house.back = Point("Back", Vector3.zero);
            house.powerPosition = Point("Power", new Vector3(0f, -1f, 0f));
            GameObject roof = Point("Roof", new Vector3(1f, 3f, 0f));
            roof.transform.parent = house.top.transform;
            GameObject wall = Prop<BoxCollider2D>("Wall", new Vector3(-1f, 1f, 0f)).gameObject;
            wall.transform.parent = house.back.transform;
            Host.Frame();
            Assert.Null(roof.GetComponent<Rigidbody>());

            house.transform.rotation = Quaternion.identity;
            Host.Frame();
            Assert.Null(wall.GetComponent<Rigidbody>());
            Rigidbody body = roof.GetComponent<Rigidbody>();
            Assert.NotNull(roof.GetComponent<BoxCollider>());
            Assert.True(body.velocity.x > 0f && body.velocity.y > 0f);
            Assert.Empty(Host.Exceptions);
        }

        // E13: the fake finish drops 30 away in a second, and the true one steps left, once the player is far
        // enough right of the marker on screen.
        [Fact]
        public void FakeFinishDropsAwayAsThePlayerNears()
        {
            BuildLevel();
            FlyFinish fly = Prop<FlyFinish>("FlyFinish", Vector3.zero);
            fly.pos = Point("Pos", new Vector3(-5f, 0f, 0f));
            fly.finish = Point("Finish", new Vector3(10f, 0f, 0f));
            fly.trueFinish = Point("TrueFinish", new Vector3(20f, 0f, 0f));
            Host.Frame();
            Host.Run(1f);
            Assert.Equal(0f, fly.finish.transform.position.y);

            player.transform.position = new Vector3(3f, 0f, 0f);
            Host.Frame();
            Host.Run(1f);
            Assert.Equal(-30f, fly.finish.transform.position.y, 3);
            Assert.Equal(19f, fly.trueFinish.transform.position.x, 3);
            Assert.Empty(Host.Exceptions);
        }

        // E14: the switch shows the first object's name, and each press activates the next one only, wrapping round.
        [Fact]
        public void CameraSwitchCyclesThroughItsObjects()
        {
            CameraSwitch button = null;
            Host.Build(() =>
            {
                button = new GameObject("Switch").AddComponent<CameraSwitch>();
                button.text = new GameObject("Label").AddComponent<Text>();
                button.objects = new[] { new GameObject("Near"), new GameObject("Far"), new GameObject("Top") };
            });
            Assert.Equal("Near", button.text.text);

            button.NextCamera();
            Assert.Equal("Far", button.text.text);
            Assert.False(button.objects[0].activeSelf);
            Assert.True(button.objects[1].activeSelf);
            Assert.False(button.objects[2].activeSelf);
            button.NextCamera();
            button.NextCamera();
            Assert.Equal("Near", button.text.text);
            Assert.True(button.objects[0].activeSelf);
            Assert.False(button.objects[1].activeSelf);
        }
    }
}
