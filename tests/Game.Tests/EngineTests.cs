// The frame loop's rules that the game rests on, through the stand-in's own loop.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class EngineTests
    {
        class Probe : MonoBehaviour
        {
            public readonly List<string> Log = new List<string>();
            void Awake() { Log.Add("Awake"); }
            void Start() { Log.Add("Start"); }
            void Update() { Log.Add("Update"); }
            void OnDestroy() { Log.Add("OnDestroy"); }

            public IEnumerator Wait(float seconds)
            {
                yield return new WaitForSeconds(seconds);
                Log.Add("Waited");
            }
        }

        [Fact]
        public void AwakeRunsInsideAddComponentAndStartBeforeTheFirstUpdate()
        {
            var probe = new GameObject("probe").AddComponent<Probe>();
            Assert.Equal(new[] { "Awake" }, probe.Log);
            Engine.Frame(1f / 30f);
            Assert.Equal(new[] { "Awake", "Start", "Update" }, probe.Log);
            Object.Destroy(probe.gameObject);
            Engine.Frame(1f / 30f);
        }

        [Fact]
        public void WaitForSecondsDoesNotEndWhileTimeIsStopped()
        {
            var probe = new GameObject("probe").AddComponent<Probe>();
            probe.StartCoroutine(probe.Wait(0.1f));
            Time.timeScale = 0f;
            for (int i = 0; i < 10; i++) Engine.Frame(1f / 30f);
            Assert.DoesNotContain("Waited", probe.Log);
            Time.timeScale = 1f;
            for (int i = 0; i < 5; i++) Engine.Frame(1f / 30f);
            Assert.Contains("Waited", probe.Log);
            Object.Destroy(probe.gameObject);
            Engine.Frame(1f / 30f);
        }

        [Fact]
        public void DestroyedObjectEqualsNullAfterTheFrame()
        {
            var go = new GameObject("doomed");
            var probe = go.AddComponent<Probe>();
            Object.Destroy(go);
            Assert.True(go != null);
            Engine.Frame(1f / 30f);
            Assert.True(go == null);
            Assert.False(probe);
            Assert.Contains("OnDestroy", probe.Log);
        }
    }
}
