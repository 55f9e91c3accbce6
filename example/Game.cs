using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The host's commands: pads that join and press, the menu's controls, frames, and the screen as text.
/// </summary>
public partial class Game
{
    const float frameTime = 0.02f;
    const string help = "commands: join, move P X Y, look P X Y, shoot P, dash P, wait S, show, volume V, play, start, exit, dropdown A B, digits TEXT\n";

    /// <summary>The joined players in join order: pad P is pads[P - 1].</summary>
    public readonly List<GameObject> pads = new List<GameObject>();

    public bool over => Engine.quitting;

    public Game()
    {
        Engine.BuildScene = Build;
        Engine.Start("Menu");
        Engine.Frame(frameTime);
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            return words.Length == 0 ? "" : Command(words, line.Trim()) ?? help;
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            return help;
        }
    }

    string Command(string[] w, string line)
    {
        bool menu = Engine.scene == "Menu";
        switch (w[0])
        {
            case "join":
                if (menu || pads.Count == 4) return "no pad can join now\n";
                pads.Add(UnityEngine.Object.Instantiate(playerPrefab));
                Engine.Frame(frameTime);
                return $"player {pads.Count} joined\n";
            case "move":
            case "look":
                Pad(w[1]).SendMessage(w[0] == "move" ? "OnMove" : "OnLook", new InputValue(new Vector2(Number(w[2]), Number(w[3]))));
                return "";
            case "shoot":
            case "dash":
                Pad(w[1]).SendMessage(w[0] == "shoot" ? "OnShoot" : "OnDash", new InputValue(true));
                return "";
            case "wait":
                for (int i = (int)Math.Round(Number(w[1]) / frameTime); i > 0 && !over; i--) Engine.Frame(frameTime);
                return "";
            case "show":
                return menu ? ShowMenu() : ShowGame();
        }
        if (!menu) return w[0] == "volume" || w[0] == "play" || w[0] == "start" || w[0] == "exit" || w[0] == "dropdown" || w[0] == "digits" ? "that is in the menu\n" : null;
        switch (w[0])
        {
            case "volume":
                slider.value = Number(w[1]);
                return "";
            case "dropdown":
                dropdownWithoutPlaceholder.value = int.Parse(w[1]);
                dropdownWithPlaceholder.value = int.Parse(w[2]);
                dropdownSample.OnButtonClick();
                return "";
            case "digits":
                string text = digitsField.text;
                int pos = text.Length;
                foreach (char ch in line.Substring(w[0].Length).Trim()) digitValidator.Validate(ref text, ref pos, ch);
                digitsField.text = text;
                return "";
            case "play":
                mainMenu.Play();
                break;
            case "start":
                startGame.LoadScene();
                break;
            case "exit":
                mainMenu.Exit();
                break;
            default:
                return null;
        }
        // A button press takes a frame; a scene load or quit it asks for happens at its end.
        Engine.Frame(frameTime);
        return over ? "the game has ended\n" : "";
    }

    GameObject Pad(string number) => pads[int.Parse(number) - 1];

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    string ShowMenu() =>
        $"scene Menu\nvolume slider {slider.value:0.00}, listener volume {AudioListener.volume:0.00}, " +
        $"menu music {Playing(Get<AudioSource>(mainMenu, "_musicSource"))}\n" +
        $"dropdown sample: {dropdownResult.text.Replace("\n", "\\n")}\ndigits field: {digitsField.text}\n";

    string ShowGame()
    {
        var s = new StringBuilder($"scene {Engine.scene}, time {Time.time:0.00}\n");
        AudioSource music = SoundManager.Instance.MusicSource, effect = SoundManager.Instance.EffectsSource;
        s.Append($"music: {music.clip?.name} ({Playing(music)}), last effect: {effect.clip?.name} ({Playing(effect)})\n");
        for (int i = 0; i < pads.Count; i++)
        {
            GameObject p = pads[i];
            var holder = CameraManager.Instance.GetMyCamera(p).GetComponent<CanvasHolder>();
            Rect r = holder._camera.rect;
            Vector3 f = p.transform.forward, look = p.transform.GetChild(0).forward;
            Transform canvas = holder._canvas.transform;
            string crosshair = !canvas.GetChild(0).gameObject.activeSelf ? canvas.GetChild(1).gameObject.activeSelf ? "on target" : "none"
                : canvas.GetChild(0).GetComponent<Image>().enabled ? "normal" : "hidden";
            s.Append($"player {i + 1}: view ({Mathf.Max(r.x, 0):0.##}, {Mathf.Max(r.y, 0):0.##})-({Mathf.Min(r.x + r.width, 1):0.##}, {Mathf.Min(r.y + r.height, 1):0.##}), " +
                $"at {p.transform.position}, facing {(Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg + 360) % 360:0}, pitch {Mathf.Asin(look.y) * Mathf.Rad2Deg:0}, " +
                $"{(p.GetComponent<Death>()._alive ? "alive" : "dead")}, controls {(p.GetComponent<FirstPersonController>().enabled && p.GetComponent<CharacterController>().enabled ? "on" : "off")}, " +
                $"crosshair {crosshair}\n");
            for (int c = 2; c < canvas.childCount; c++)
            {
                var text = canvas.GetChild(c).GetComponent<TextMeshProUGUI>();
                if (text.enabled && text.gameObject.activeInHierarchy) s.Append($"  text: {text.text}\n");
            }
            var laser = p.GetComponent<LineRenderer>();
            if (laser.enabled) s.Append($"  laser: {laser.GetPosition(0)} to {laser.GetPosition(1)}\n");
        }
        foreach (GameObject replay in GameObject.FindGameObjectsWithTag("Replay")) s.Append($"replay copy at {replay.transform.position}\n");
        s.Append($"box at {box.transform.position}, booster orb {(orb.activeSelf ? "shown" : "hidden")}\n");
        return s.ToString();
    }

    static string Playing(AudioSource source) => source.isPlaying ? "playing" : "stopped";
}
