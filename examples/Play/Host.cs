using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

namespace Play
{
    /// <summary>
    /// Does the host's part: builds a game's scene, runs frames of 1/60 s and turns typed commands into a
    /// player's input.
    /// </summary>
    public class Host
    {
        public const float FrameTime = 1f / 60f;

        public static readonly Dictionary<string, Action> Games = new Dictionary<string, Action>
        {
            ["JegiKick"] = Scenes.JegiKick.Build,
            ["Neolttwigi"] = Scenes.Neolttwigi.Build,
            ["Quiz"] = Scenes.Quiz.Build,
            ["RedBean"] = Scenes.RedBean.Build,
            ["SongpyeonMaking"] = Scenes.SongpyeonMaking.Build,
            ["SongpyeonEating"] = Scenes.SongpyeonEating.Build,
            ["SpotTheDifference"] = Scenes.SpotTheDifference.Build,
            ["SwingJump"] = Scenes.SwingJump.Build,
            ["Weeding"] = Scenes.Weeding.Build,
            ["YutDivination"] = Scenes.YutDivination.Build,
        };

        public Host(string game, int seed = 0, string platform = null)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Reset(seed);
            if (platform != null) Application.platform = Enum.Parse<RuntimePlatform>(platform, true);
            Engine.BeginScene();
            Games[game]();
            Engine.EndScene();
            Engine.Frame(FrameTime);
        }

        /// <summary>Plays a game through a list of commands, one a line, and returns all it printed.</summary>
        public static string Play(string game, string commands, int seed = 0, string platform = null)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                var host = new Host(game, seed, platform);
                foreach (string line in commands.Split('\n')) host.Execute(line);
            }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        public void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
        }

        public void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            Console.WriteLine("> " + line);
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (a[0])
                {
                    case "click":
                        GameObject target = Find(a[1]);
                        if (target == null) { Console.WriteLine("error: no active object " + a[1]); return; }
                        Vector2? point = a.Length >= 4 ? new Vector2(Number(a[2]), Number(a[3])) : (Vector2?)null;
                        string error = Engine.Click(target, point);
                        if (error != null) Console.WriteLine("error: " + error);
                        Engine.Frame(FrameTime);
                        break;
                    case "press":
                        KeyCode key = Key(a[1]);
                        Input.SetKey(key, true);
                        Engine.Frame(FrameTime);
                        Input.SetKey(key, false);
                        Engine.Frame(FrameTime);
                        break;
                    case "hold":
                        KeyCode held = Key(a[1]);
                        Input.SetKey(held, true);
                        Wait(Number(a[2]));
                        Input.SetKey(held, false);
                        Engine.Frame(FrameTime);
                        break;
                    case "wait": Wait(Number(a[1])); break;
                    case "look": Look(); break;
                    case "where":
                        var found = Active().Where(go => go.name == a[1]).ToList();
                        if (found.Count == 0) Console.WriteLine("error: no active object " + a[1]);
                        foreach (GameObject go in found) Console.WriteLine(Describe(go));
                        break;
                    case "screen": Engine.SetScreen((int)Number(a[1]), (int)Number(a[2])); Engine.Frame(FrameTime); break;
                    default: Console.WriteLine("error: unknown command " + a[0]); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("error: " + line + ": " + e.Message);
            }
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        static KeyCode Key(string s) => Enum.Parse<KeyCode>(s, true);

        /// <summary>Active objects, parents before children, in the order they were made.</summary>
        public static IEnumerable<GameObject> Active()
        {
            var result = new List<GameObject>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                result.Add(t.gameObject);
                foreach (Transform child in t) Walk(child);
            }
            foreach (GameObject root in Engine.LiveObjects.Where(go => go.transform.parent == null)) Walk(root.transform);
            return result;
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) => Active().FirstOrDefault(go => go.name == name);

        public static string TextOf(GameObject go) => go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_Text>()?.text;

        void Look()
        {
            foreach (GameObject go in Active())
            {
                string text = TextOf(go);
                if (!string.IsNullOrEmpty(text)) Console.WriteLine($"{go.name}: {text.Replace("\n", "\\n")}");
            }
            foreach (GameObject go in Active())
                if (go.GetComponent<IPointerClickHandler>() != null || go.GetComponent<IPointerDownHandler>() != null)
                    Console.WriteLine($"[{go.name}]");
        }

        static string Describe(GameObject go)
        {
            var rect = (RectTransform)go.transform;
            string s = $"{go.name} at {(Vector2)rect.position} size {rect.sizeDelta}";
            if (rect.localEulerAngles.z != 0) s += $" turned {rect.localEulerAngles.z:0.#}";
            string text = TextOf(go);
            if (text != null) s += $" text \"{text.Replace("\n", "\\n")}\"";
            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic != null && graphic.color.a < 1) s += $" alpha {graphic.color.a:0.##}";
            if (go.GetComponent<Image>() is Image image) s += $" sprite {image.sprite?.name ?? "none"}";
            if (go.GetComponent<RawImage>() is RawImage raw) s += $" texture {raw.texture?.name ?? "none"}";
            if (go.GetComponent<Slider>() is Slider slider) s += $" slider {slider.value:0.###}";
            if (go.GetComponent<CanvasGroup>() is CanvasGroup group) s += $" group alpha {group.alpha:0.##}";
            if (go.GetComponent<Animator>() is Animator animator)
                s += $" animator {(animator.enabled ? "on" : "off")} state \"{animator.state}\" {animator.GetCurrentAnimatorStateInfo(0).normalizedTime:0.##} trigger \"{animator.lastTrigger}\"";
            return s;
        }
    }
}
