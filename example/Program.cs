/*
 * Drives the game scripts from text input as the Unity player would. Run registers the scene list
 * and a builder, then loads the first scene. Each input line becomes held keys, mouse buttons, a
 * frame count and contact messages, and the engine steps that many frames of 1/32 second. After
 * each line the program prints either a read error or one line of state. Input, Engine,
 * SceneManager and GameStart state is static, so it carries from one Run into the next in the same
 * process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity would: builds the scenes in code, runs one frame a line (or xN),
/// hands the scripts input and contacts, and prints the state after each line.
/// </summary>
public static class Program
{
    //ビルド順のシーン名、0から9がステージ
    static readonly string[] scenes = Enumerable.Range(0, 10).Select(i => $"Myway{i:00}")
        .Concat(new[] { "GameOverScene", "ClearScene", "Myway Clear" }).ToArray();

    //一フレームの時間、二進で割り切れる
    const float step = 1f / 32;

    public static void Main(string[] args) => Run(args.Length > 0 ? args[0] : scenes[0], Console.In, Console.Out);

    public static void Run(string scene, TextReader input, TextWriter output)
    {
        // Scenes are known only by these exact names, so Myway10 or any other name prints the list
        // and runs nothing.
        int index = Array.IndexOf(scenes, scene);
        if (index < 0)
        {
            output.WriteLine($"no scene {scene}; scenes: {string.Join(", ", scenes)}");
            return;
        }
        SceneManager.scenesInBuild = scenes;
        SceneManager.sceneBuilder = Build;
        //そのステージまで来たように始める
        GameStart.scene_nm = index < 10 ? index : 0;
        // Static fields keep their values between runs in one process, so these are reset before
        // the scene loads.
        GameStart.clear = false;
        // Clearing the buttons before EndFrame also clears Input's previous-frame copy, so a click
        // on the first input line counts as a fresh press.
        Input.mouse[0] = Input.mouse[1] = false;
        // LoadScene only records the name. EndFrame then clears the objects, sets
        // timeSinceLevelLoad to 0 and calls Build, so the first line already finds the scene at
        // t=0; this is also why scenesInBuild and sceneBuilder must be set first.
        SceneManager.LoadScene(index);
        Engine.EndFrame();
        for (string line; (line = input.ReadLine()) != null;) output.WriteLine(Play(line) ?? State());
    }

    //シーンの物を作る。ステージ以外はボタンだけのメニュー
    static void Build(string name)
    {
        var start = new GameObject("GameObject").AddComponent<GameStart>();
        if (Array.IndexOf(scenes, name) >= 10) return;
        start.a = name != "Myway05";

        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerMove>().sprites = new[] { Art("ship0"), Art("ship1"), Art("ship2") };
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 15;
        camera.AddComponent<AudioLowPassFilter>().cutoffFrequency = 22000;
        camera.AddComponent<Clear_camera>().end = new Vector3(40, 20, -10);

        // Child returns the parent, so the Canvas gets one inactive Button child; State prints its
        // activity as button=, and ar's child as stars=.
        Child(new GameObject("Canvas"), "Button", false);
        Child(new GameObject("ar"), "Particle System", false);
        var image = new GameObject("Image");
        image.AddComponent<Ui>();
        image.AddComponent<Image>().enabled = false;

        Thing("flore", "flore");
        Thing("goal", "Finish");
        Thing("wall", "Respawn");
        Thing("ending").AddComponent<Bugttenandearuno>();
        var trap = Thing("trap");
        trap.AddComponent<Dokkiri>();
        // Both Child calls add to trap itself, so trap has two inactive spike children and prints
        // as trap=off,off. Likewise untrap gets two active blocks and prints untrap=on,on.
        Child(Child(trap, "spike", false), "spike", false);
        var untrap = Thing("untrap");
        untrap.AddComponent<DokkiriDaisuki>();
        Child(Child(untrap, "block", true), "block", true);

        //弾のプレハブ
        var tama = new GameObject("tama", false);
        // Made with inScene false, the prefab stays out of Engine.objects, so Find and
        // FindObjectsOfType never see it. Only Instantiate copies named tama(Clone) join the scene
        // and count in tama=.
        tama.AddComponent<tamaMove>();
        tama.AddComponent<BoxCollider2D>();
        var turret = Thing("turret");
        turret.transform.position = new Vector3(10, 5, 0);
        var gun = turret.AddComponent<Ballet>();
        gun.game = tama;
        gun.shot = true;
        gun.span = 1;
        gun.rotateSp = 90;

        //ボックスのプレハブ、ビームで弾を出す
        var box = new GameObject("box", false);
        box.AddComponent<CopyBoxMove>();
        box.AddComponent<Ballet>().game = tama;
        var spawner = new GameObject("spawner");
        spawner.transform.position = new Vector3(20, -5, 0);
        var copy = spawner.AddComponent<CopyBox>();
        copy.Box = box;
        copy.balletWhy = true;
        copy.span = 2;
        copy.speed = 4;
        copy.elseTime = 3;
    }

    //空の画像
    static Sprite Art(string name) => new Sprite { name = name };

    //当たり判定のある物
    static GameObject Thing(string name, string tag = "Untagged")
    {
        var thing = new GameObject(name) { tag = tag };
        thing.AddComponent<BoxCollider2D>();
        return thing;
    }

    //子を付けて親を返す
    static GameObject Child(GameObject parent, string name, bool active)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return parent;
    }

    //一行を遊ぶ。読めない行は報告して飛ばす
    static string Play(string line)
    {
        // The whole line is parsed before any frame runs, so an unreadable word returns the error
        // with no frame played and no time passed.
        var keys = new HashSet<KeyCode>();
        var contacts = new List<Action>();
        bool click = false, hold = false;
        int frames = 1;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length; i++)
        {
            var word = words[i];
            // Words may come in any order. A lone W, A, S or D is held, and x with a positive
            // integer sets the frame count, the last one winning. Any other word takes the next
            // word as an object name, so x0 or a trailing verb fails.
            if (word.Length == 1 && "WASD".Contains(word)) keys.Add(Enum.Parse<KeyCode>(word));
            else if (word == "L") click = true;
            else if (word == "R") hold = true;
            else if (word[0] == 'x' && int.TryParse(word.Substring(1), out int n) && n > 0) frames = n;
            else if (i + 1 < words.Length && Contact(word, words[++i]) is Action contact) contacts.Add(contact);
            else return $"cannot read: {line}";
        }
        // Every frame of the line sees the same held keys and right button, but the left button
        // only on the first. A click is therefore one GetMouseButtonDown, and the following frame
        // reports GetMouseButtonUp.
        for (int f = 0; f < frames; f++)
        {
            Input.keys.Clear();
            Input.keys.UnionWith(keys);
            Input.mouse[0] = click && f == 0;
            Input.mouse[1] = hold;
            // Contacts run once, in the first frame's physics slot: after Start for new scripts
            // and before Update, so they see the state the previous frame left.
            Engine.Frame(step, f == 0 ? () => contacts.ForEach(c => c()) : null);
        }
        return null;
    }

    //プレイヤーとNAMEの接触、見え方、ボタン
    static Action Contact(string verb, string name)
    {
        if (verb == "press")
        {
            // DeclaredOnly limits press to public instance methods declared on GameStart itself;
            // inherited ones are refused and the line is unreadable.
            var method = typeof(GameStart).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            return method == null ? null : () => GameObject.Find("GameObject").SendMessage(name);
        }
        // Objects are looked up when the line is read, and only active ones count. A name shared
        // by several, such as tama(Clone), picks the first in scene order.
        var other = GameObject.Find(name);
        var player = GameObject.Find("Player");
        if (other == null) return null;
        if (verb == "show") return () => other.SendMessage("OnBecameVisible");
        if (verb == "hide") return () => other.SendMessage("OnBecameInvisible");
        if (player == null) return null;
        var trigger = verb == "enter" ? "OnTriggerEnter2D" : verb == "stay" ? "OnTriggerStay2D" : verb == "exit" ? "OnTriggerExit2D" : null;
        if (trigger != null)
            return () =>
            {
                player.SendMessage(trigger, other.GetComponent<Collider2D>());
                other.SendMessage(trigger, player.GetComponent<Collider2D>());
            };
        if (verb != "hit") return null;
        //物理エンジンのように、当たり判定がある時だけ
        return () =>
        {
            // This check runs when the contact runs, so a collider that Update switched off in the
            // frame before makes hit do nothing.
            if (!player.GetComponent<BoxCollider2D>().enabled) return;
            player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
            other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
        };
    }

    //一行の状態
    static string State()
    {
        var state = $"{SceneManager.GetActiveScene().name} t={F(Time.timeSinceLevelLoad)}";
        var player = GameObject.Find("Player");
        if (player == null) return state;
        var camera = GameObject.FindGameObjectWithTag("MainCamera");
        var image = GameObject.Find("Image");
        return state + $" pos={V(player.transform.position)} rot={F(player.transform.rotation.eulerAngles.z)}" +
            $" vel={V(player.GetComponent<Rigidbody2D>().velocity)} solid={player.GetComponent<BoxCollider2D>().enabled}" +
            $" sprite={player.GetComponent<SpriteRenderer>().sprite?.name ?? "none"}" +
            $" cutoff={F(camera.GetComponent<AudioLowPassFilter>().cutoffFrequency)} cam={V(camera.transform.position)}" +
            $" size={F(camera.GetComponent<Camera>().orthographicSize)} fill={F(image.GetComponent<Ui>().fillScore)}" +
            $" gauge={image.GetComponent<Image>().enabled} button={Active("Canvas")} stars={Active("ar")}" +
            $" tama={UnityEngine.Object.FindObjectsOfType<tamaMove>().Length} boxes={UnityEngine.Object.FindObjectsOfType<CopyBoxMove>().Length}" +
            $" trap={Active("trap")} untrap={Active("untrap")}";
    }

    //子のアクティブ
    static string Active(string name)
    {
        var states = new List<string>();
        // Lists each direct child's own active flag in child order, e.g. on,off. The parent must
        // be active, since Find skips inactive objects.
        foreach (Transform child in GameObject.Find(name).transform) states.Add(child.gameObject.activeSelf ? "on" : "off");
        return string.Join(",", states);
    }

    static string V(Vector3 v) => $"({F(v.x)},{F(v.y)},{F(v.z)})";

    //小数4桁まで、-0は0に
    static string F(float value) => (Math.Round(value, 4) + 0.0).ToString(CultureInfo.InvariantCulture);
}
