/*
 * Builds scene 0 in code: objects are made with Objekt and given their components and field
 * values, and the constructor then wires the UnityEvents to their listeners. Nacti stores the
 * upload address and registers the constructor as scene 0's builder. Every later
 * EngineLoop.Load(0), including one asked for by SceneManager.LoadScene(0), drops all objects and
 * runs the constructor again, which replaces aktualni. The static PHPLink survives these rebuilds
 * and is copied into each new PHP component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 as the Unity scene would hold it: its objects, components, their values and the UnityEvent
/// wiring. There is no Unity editor here, so it is built in code; SceneManager.LoadScene(0) builds it
/// anew. Without parenting, each object stands alone at its own position.
/// </summary>
public class Scena
{
    /// <summary>
    /// Replaced on every build of scene 0. A reference kept from before a reload still points to
    /// the old objects, which EngineLoop no longer steps.
    /// </summary>
    public static Scena aktualni;
    /// <summary>
    /// Survives reloads, so a scene rebuilt through SceneManager.LoadScene(0) posts to the same
    /// address that Nacti set.
    /// </summary>
    public static string PHPLink = "";

    public SetUpTyp sut;
    public URL url;
    public Time time;
    public PHP php;
    public mIST mist;
    public MouseInput mouse;
    public HitTest hitTest;
    public GameObject mainFire;
    public Tuzkovani terc1;
    public Lights lights;

    /// <summary>Registers the builder as scene 0 and loads it; phpLink is the upload address.</summary>
    public static void Nacti(string phpLink)
    {
        PHPLink = phpLink;
        // The builder must be registered before loading, because EngineLoop.Load indexes scenes[0]
        // and a missing key throws KeyNotFoundException.
        EngineLoop.scenes[0] = () => aktualni = new Scena();
        EngineLoop.Load(0);
    }

    /// <summary>
    /// EngineLoop lists the object as soon as it is constructed. Passing active false only clears
    /// activeSelf, so its behaviours get OnEnable and Start on the first step after something
    /// activates it.
    /// </summary>
    static GameObject Objekt(string name, Vector3 position = default, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = position;
        o.SetActive(active);
        return o;
    }

    static BoxCollider Cil(string name, string tag, Vector3 position, Vector3 size, bool active = true)
    {
        var o = Objekt(name, position, active);
        o.tag = tag;
        var bc = o.AddComponent<BoxCollider>();
        bc.size = size;
        return bc;
    }

    /// <summary>A jet's ray starts at x 0 and points along +x, through the top fire's collider wherever it moves.</summary>
    static Transform Smer(string name, float z)
    {
        // Yaw 90 makes TransformDirection turn forward (0,0,1) into (1,0,0): x' = 0·cos90 +
        // 1·sin90 = 1 and z' = −0·sin90 + 1·cos90 ≈ 0. The rays at y 3 and z 4.9 or 5.1 fall
        // inside the fire box's y span 2..4 and z span 4..6.
        var t = Objekt(name, new Vector3(0f, 3f, z)).transform;
        t.localEulerAngles = new Vector3(0f, 90f, 0f);
        return t;
    }

    static Tuzkovani Terc(string name, float x)
    {
        // Targets start inactive, at x 4 and −4 and z −8. Only the training event or the previous
        // target's onFinished turns them on.
        var bc = Cil(name, "Pencil", new Vector3(x, 1f, -8f), new Vector3(1f, 1f, 1f), false);
        var t = bc.gameObject.AddComponent<Tuzkovani>();
        t.ps = bc.gameObject.AddComponent<ParticleSystem>();
        return t;
    }

    Scena()
    {
        // Menu
        var menu = Objekt("Menu");
        sut = menu.AddComponent<SetUpTyp>();
        url = menu.AddComponent<URL>();
        sut.bt1 = Objekt("bt1"); sut.bt2 = Objekt("bt2"); sut.bt3 = Objekt("bt3");
        sut.over = Objekt("over");
        sut.qr = new[] { Objekt("QR") };
        sut.kap = new[] { Objekt("Kapka1"), Objekt("Kapka2") };

        // Timer and end panel
        time = Objekt("Timer", active: false).AddComponent<Time>();
        time.tx = Objekt("Counter").AddComponent<Text>();
        time.sut = sut;
        // EndPanel stays hidden until the top fire's finish event. It holds PHP, the name field
        // and the output-time Text, so they are all shown together.
        var endPanel = Objekt("EndPanel", active: false);
        php = endPanel.AddComponent<PHP>();
        php.ti = endPanel.AddComponent<InputField>();
        time.txVystCas = endPanel.AddComponent<Text>();
        php.st = sut; php.t = time;
        // Copied at build time, so a later change to Scena.PHPLink takes effect only at the next
        // build.
        php.PHPLink = PHPLink;

        // Mistakes
        mist = Objekt("Chyby").AddComponent<mIST>();
        mist.tt = time;
        mist.pP1 = Objekt("pP1", active: false); mist.pP2 = Objekt("pP2", active: false);
        mist.pO1 = Objekt("pO1", active: false); mist.pO2 = Objekt("pO2", active: false);
        mist.pC1 = Objekt("pC1", active: false); mist.pC2 = Objekt("pC2", active: false);

        // Controls
        var controls = Objekt("Controls", active: false);
        mouse = controls.AddComponent<MouseInput>();
        var nm = mouse.nm = controls.AddComponent<NozzleManager>();
        mouse.paka = Objekt("Paka").transform;
        mouse.parentCam = Objekt("CameraRig", new Vector3(0f, 1.6f, -1f)).transform;
        mouse.parentNozz = Objekt("NozzleRig", new Vector3(0f, 1f, 0f)).transform;
        nm.tLR = Objekt("tLR").transform; nm.tTD = Objekt("tTD").transform;
        nm.cLR = Objekt("cLR").transform; nm.cTD = Objekt("cTD").transform;
        nm.pp = new[] { Objekt("Jet1").transform, Objekt("Jet2").transform };

        // Nozzle
        hitTest = Objekt("Nozzle", new Vector3(0f, 1f, 0f)).AddComponent<HitTest>();
        hitTest.direction1 = Smer("Direction1", 4.9f);
        hitTest.direction2 = Smer("Direction2", 5.1f);
        hitTest.steamPS = Objekt("Steam").AddComponent<ParticleSystem>();
        var steam = hitTest.steamPS.emission;
        // The particle stub starts every rate at 10, so the steam is set to 0 here to begin
        // switched off.
        steam.rateOverTime = 0f;

        // Top fire
        var fire = Objekt("TopFire");
        var topFire = hitTest.topFire = fire.AddComponent<TopFire>();
        topFire.parentFireAll = fire;
        topFire.parentY_Max = 4.5f;
        topFire.decreaseSpeed = 0.01f;
        var flame = Objekt("Flame", new Vector3(5f, 2.44f, 5f));
        topFire.parentFire = flame.transform;
        topFire.fireTop = flame.AddComponent<ParticleSystem>();
        topFire.smoke = Objekt("Smoke").AddComponent<ParticleSystem>();
        // The box spans position ± size / 2: x 0..1, y 2..4, z 4..6. Both jets' rays therefore
        // cross it from the start.
        var fireCollider = Cil("FireCollider", "TopFire", new Vector3(0.5f, 3f, 5f), new Vector3(1f, 2f, 2f));
        topFire.colliderParent = fireCollider.transform;
        var id = fireCollider.gameObject.AddComponent<ColiderTopFireID>();
        id.mr = fireCollider.gameObject.AddComponent<MeshRenderer>();
        id.bc = fireCollider;
        // sut.kap must already be filled above, because the fire's marker sprite is added to the
        // first Kapka object.
        id.kapka = sut.kap[0].AddComponent<SpriteRenderer>();

        // Main fire
        mainFire = Cil("MainFire", "MainFire", new Vector3(-6f, 1f, 8f), new Vector3(2f, 2f, 2f)).gameObject;

        // Backdraft
        var vybuch = hitTest.vybuch = Objekt("Explosion", active: false).AddComponent<test>();
        vybuch.expBlok = true;
        // The front is placed at expZStart as read at build time and stays hidden until the
        // backdraft shows it.
        vybuch.exp = Objekt("Front", new Vector3(0f, 1f, vybuch.expZStart), false);
        vybuch.ps1 = vybuch.exp.AddComponent<ParticleSystem>();
        vybuch.ps2 = Objekt("FrontSmoke").AddComponent<ParticleSystem>();
        vybuch.door = Objekt("Door");
        vybuch.sh = Objekt("Sh", active: false);
        vybuch.col1 = Cil("Col1", "Explosion", new Vector3(0f, 1f, -1f), new Vector3(2f, 2f, 1f)).gameObject;
        vybuch.col2 = Cil("Col2", "Explosion", new Vector3(0f, 1f, -5f), new Vector3(2f, 2f, 1f)).gameObject;

        // Pencilling
        terc1 = Terc("Terc1", 4f);
        terc1.next = Terc("Terc2", -4f).gameObject;

        // Lights
        lights = Objekt("Svetla").AddComponent<Lights>();
        lights.La = Objekt("La").AddComponent<Light>();
        lights.Lb = Objekt("Lb").AddComponent<Light>();
        lights.Lc = Objekt("Lc").AddComponent<Light>();

        // Events
        sut.pozorovaci.AddListener(() => time.gameObject.SetActive(true));
        sut.treninkovy.AddListener(() => time.gameObject.SetActive(true));
        sut.treninkovy.AddListener(() => controls.SetActive(true));
        sut.treninkovy.AddListener(() => terc1.gameObject.SetActive(true));
        sut.zasahovy.AddListener(() => time.gameObject.SetActive(true));
        sut.zasahovy.AddListener(() => controls.SetActive(true));
        sut.zasahovy.AddListener(() => vybuch.gameObject.SetActive(true));
        mouse.openWater.AddListener(hitTest.setHitOn);
        mouse.closeWater.AddListener(hitTest.setHitOff);
        mouse.saveWater.AddListener(mist.showPulzy);
        hitTest.onSteamON.AddListener(mist.showOhen);
        // UnityEvent calls its listeners in the order they were added: store the time, show the
        // end panel, clear the warnings, cancel the backdraft.
        topFire.finish.AddListener(time.setTime);
        topFire.finish.AddListener(() => endPanel.SetActive(true));
        topFire.finish.AddListener(mist.offAll);
        topFire.finish.AddListener(vybuch.cancelExp);
        vybuch.expUnStoped.AddListener(mist.showClona);
        // Only terc1 chains to a next target. Terc2 gets no listener, so finishing it activates
        // nothing.
        terc1.onFinished.AddListener(() => terc1.next.SetActive(true));
    }
}
