/*
 * Checks the scene from Scena by setting the Input fields or calling public methods and events,
 * stepping EngineLoop, and reading the public fields of the live components. The timing checks
 * count single EngineLoop.Step calls of 0.02 s, so a Same check followed by a NotSame check, or a
 * true followed by a false, pins an effect to one exact step. Tests that reload compare the old
 * scene with Scena.aktualni. The upload tests listen on a local HttpListener, which receives the
 * form posted by the WWW stub.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>One test per job of shared/jobs.md, then the rules and branches they rest on.</summary>
public class Ulohy : Zaklad
{
    /// <summary>
    /// Each start method must set (typ, xtyp) to (1,0), (2,1) or (3,2) and hide the menu buttons
    /// and QR. After one step the counter reads 1. The event wiring decides which of controls,
    /// first target, backdraft and drops appear.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    [InlineData(3, 2)]
    public void J1_menu_spusti_rezim(int typ, int xtyp)
    {
        if (typ == 1) s.sut.startPozorovaci();
        if (typ == 2) s.sut.startTrenink();
        if (typ == 3) s.sut.startZasah();
        EngineLoop.Step();

        Assert.Equal((typ, xtyp), (s.sut.typ, s.sut.xtyp));
        foreach (var o in new[] { s.sut.bt1, s.sut.bt2, s.sut.bt3, s.sut.over, s.sut.qr[0] }) Assert.False(o.activeSelf);
        Assert.Equal("1", s.time.tx.text);
        Assert.Equal(typ > 1, s.mouse.gameObject.activeSelf);
        Assert.Equal(typ == 2, s.terc1.gameObject.activeSelf);
        Assert.Equal(typ == 3, s.hitTest.vybuch.gameObject.activeSelf);
        Assert.All(s.sut.kap, k => Assert.Equal(typ == 2, k.activeSelf));
    }

    /// <summary>
    /// The rebuild happens at the end of the step after restart. The old objects are not stepped
    /// any more, so their second count and fire range stay frozen, while the new timer, inactive
    /// without a mode, stays at 0.
    /// </summary>
    [Fact]
    public void J2_restart_postavi_scenu_znovu()
    {
        s.sut.startZasah();
        Krok(2f);
        var stara = s;
        s.sut.restart();
        EngineLoop.Step();

        var nova = Scena.aktualni;
        Assert.NotSame(stara, nova);
        Assert.True(nova.sut.bt1.activeSelf);
        Assert.False(nova.time.gameObject.activeSelf);
        Assert.Equal(0f, nova.hitTest.topFire.fireRange);
        int sekundy = stara.time.second;
        float ohen = stara.hitTest.topFire.fireRange;
        Krok(2f);
        Assert.Equal(sekundy, stara.time.second);
        Assert.Equal(ohen, stara.hitTest.topFire.fireRange);
        Assert.Equal(0, nova.time.second);
    }

    /// <summary>
    /// The finish event copies the count of 3 into vystupniCas and the end text and hides the
    /// counter. The restart then lands exactly one step after the checked 56 seconds.
    /// </summary>
    [Fact]
    public void J3_casovac_pocita_a_v_pozorovacim_rezimu_restartuje()
    {
        s.sut.startPozorovaci();
        Krok(3f);
        Assert.Equal("3", s.time.tx.text);

        s.hitTest.topFire.finish.Invoke();
        Assert.Equal(3, s.time.vystupniCas);
        Assert.Equal("3", s.time.txVystCas.text);
        Assert.False(s.time.tx.gameObject.activeSelf);

        Krok(56f);
        Assert.Same(s, Scena.aktualni);
        EngineLoop.Step();
        Assert.NotSame(s, Scena.aktualni);
    }

    /// <summary>
    /// After 61 seconds in training the count reads 61 with no rebuild, so J3's restart belongs to
    /// observation mode only.
    /// </summary>
    [Fact]
    public void Casovac_mimo_pozorovaci_rezim_nerestartuje()
    {
        s.sut.startTrenink();
        Krok(61f);
        Assert.Same(s, Scena.aktualni);
        Assert.Equal(61, s.time.second);
    }

    /// <summary>
    /// The loop keeps the count from the step before the warning appears, so the difference proves
    /// that a penalty of exactly 20 is added once. The warning lasts between 7.9 and 8.1 s. Steam
    /// adds 30 and an unstopped front adds 40 more, 70 in all.
    /// </summary>
    [Fact]
    public void J4_chyba_ukaze_varovani_a_prida_penalizaci_jednou()
    {
        s.sut.startTrenink();
        EngineLoop.Step();
        Krok(0.5f);
        Klik();
        int pred;
        do
        {
            pred = s.time.second;
            EngineLoop.Step();
        } while (!s.mist.pP1.activeSelf);
        Assert.Equal(pred + 20, s.time.second);
        Assert.True(s.mist.pP2.activeSelf);

        Krok(7.9f);
        Assert.True(s.mist.pP1.activeSelf);
        Krok(0.2f);
        Assert.False(s.mist.pP1.activeSelf || s.mist.pP2.activeSelf);

        pred = s.time.second;
        s.mouse.saveWater.Invoke();
        Assert.Equal(pred, s.time.second);
        Assert.False(s.mist.pP1.activeSelf);

        s.hitTest.onSteamON.Invoke();
        Assert.Equal(pred + 30, s.time.second);
        Assert.True(s.mist.pO1.activeSelf && s.mist.pO2.activeSelf);
        s.hitTest.vybuch.expUnStoped.Invoke();
        Assert.Equal(pred + 70, s.time.second);
        s.mist.offAll();
        foreach (var o in new[] { s.mist.pO1, s.mist.pO2, s.mist.pC1, s.mist.pC2 }) Assert.False(o.activeSelf);
    }

    /// <summary>
    /// After VodaVTreninku doCheckHit is true and the lever reaches about −135°. After the first
    /// Klik it returns to about −54° with no warning. After the second Klik the pP1 warning is
    /// shown within 8.1 s.
    /// </summary>
    [Fact]
    public void J5_ventil_paka_a_ulozeni_vody()
    {
        VodaVTreninku();
        Assert.True(s.hitTest.doCheckHit);
        Krok(2.1f);
        Assert.InRange(s.mouse.paka.localEulerAngles.x, -136f, -135f);

        Klik();
        Assert.False(s.hitTest.doCheckHit);
        Krok(8.1f);
        Assert.InRange(s.mouse.paka.localEulerAngles.x, -55f, -54f);
        Assert.False(s.mist.pP1.activeSelf);

        Klik();
        Krok(8.1f);
        Assert.True(s.mist.pP1.activeSelf);
    }

    /// <summary>
    /// With a 1920×1080 screen, x 480 and y 540 give a nozzle at yaw 80 and pitch 72.5 and a camera
    /// at 85 and 72.5. A pointer off the left edge and above the screen clamps these to 70/100 and
    /// 80/80.
    /// </summary>
    [Fact]
    public void J6_mys_miri_hubici_a_kamerou_v_mezich()
    {
        s.sut.startTrenink();
        var nm = s.mouse.nm;
        Input.mousePosition = new Vector3(Screen.width * 0.25f, Screen.height * 0.5f, 0f);
        EngineLoop.Step();
        Assert.Equal(80f, nm.tLR.localEulerAngles.y, 3);
        Assert.Equal(72.5f, nm.tTD.localEulerAngles.x, 3);
        Assert.Equal(85f, nm.cLR.localEulerAngles.y, 3);
        Assert.Equal(72.5f, nm.cTD.localEulerAngles.x, 3);

        Input.mousePosition = new Vector3(-50f, Screen.height * 2f, 0f);
        EngineLoop.Step();
        Assert.Equal(70f, nm.tLR.localEulerAngles.y, 3);
        Assert.Equal(100f, nm.tTD.localEulerAngles.x, 3);
        Assert.Equal(80f, nm.cLR.localEulerAngles.y, 3);
        Assert.Equal(80f, nm.cTD.localEulerAngles.x, 3);
    }

    /// <summary>
    /// The jets' pitch is −40 × nozzleRange, for example −40 × 0.05 = −2. Twenty-five notches up
    /// clamp the range at 1 (−40°), and 25 down clamp it at 0.
    /// </summary>
    [Fact]
    public void J7_koleckem_sirka_proudu_v_mezich()
    {
        s.sut.startTrenink();
        var nm = s.mouse.nm;
        Input.mouseScrollDelta = new Vector2(0f, 3f);
        EngineLoop.Step();
        Assert.Equal(0.05f, nm.nozzleRange, 4);
        Assert.All(nm.pp, p => Assert.Equal(-2f, p.localEulerAngles.x, 3));

        for (int i = 0; i < 25; i++)
        {
            Input.mouseScrollDelta = new Vector2(0f, 1f);
            EngineLoop.Step();
        }
        Assert.Equal(1f, nm.nozzleRange);
        Assert.All(nm.pp, p => Assert.Equal(-40f, p.localEulerAngles.x, 3));

        for (int i = 0; i < 25; i++)
        {
            Input.mouseScrollDelta = new Vector2(0f, -1f);
            EngineLoop.Step();
        }
        Assert.Equal(0f, nm.nozzleRange);
    }

    /// <summary>
    /// Holding the arrows moves the camera 0.1 per step, from (0, −1) to (−0.1, −0.9), and it
    /// clamps at x −1 and z 0. The nozzle rig stays 1 ahead in z. With the right button held, the
    /// wheel raises both rigs by 1 over 15 notches and leaves nozzleRange at 0.
    /// </summary>
    [Fact]
    public void J8_sipky_a_kolecko_posunou_pohled_v_mezich()
    {
        s.sut.startTrenink();
        EngineLoop.Step();
        var cam = s.mouse.parentCam;
        var nozz = s.mouse.parentNozz;
        Input.keys.Add(KeyCode.LeftArrow);
        Input.keys.Add(KeyCode.UpArrow);
        EngineLoop.Step();
        Assert.Equal(-0.1f, cam.position.x, 4);
        Assert.Equal(-0.9f, cam.position.z, 4);
        Krok(1f);
        Assert.Equal((-1f, 0f), (cam.position.x, cam.position.z));
        Assert.Equal((-1f, 1f), (nozz.position.x, nozz.position.z));

        Input.keys.Clear();
        Input.held[1] = true;
        for (int i = 0; i < 15; i++)
        {
            Input.mouseScrollDelta = new Vector2(0f, 1f);
            EngineLoop.Step();
        }
        Assert.Equal(2.6f, cam.position.y, 4);
        Assert.Equal(2f, nozz.position.y, 4);
        Assert.Equal(0f, s.mouse.nm.nozzleRange);
    }

    /// <summary>
    /// Each target kind counts its hits by its own tag: fire collider status 5, main-fire steam 5
    /// per step, 2 backdraft hits for two jets, and 2 pencil hits. After Klik three steps add no
    /// hits.
    /// </summary>
    [Fact]
    public void J9_zasahy_podle_tagu_a_bez_vody_nic()
    {
        VodaVTreninku();
        var id = s.hitTest.topFire.colliderParent.GetComponent<ColiderTopFireID>();
        float ohen = s.hitTest.topFire.fireRange;
        EngineLoop.Step();
        Assert.Equal(5, id.status);
        Assert.True(s.hitTest.topFire.fireRange < ohen);

        Mir(s.hitTest.direction1, s.mainFire);
        Mir(s.hitTest.direction2, s.mainFire);
        EngineLoop.Step();
        Assert.Equal(5, s.hitTest.mainFireSteam);

        Mir(s.hitTest.direction1, s.hitTest.vybuch.col1);
        Mir(s.hitTest.direction2, s.hitTest.vybuch.col1);
        EngineLoop.Step();
        Assert.Equal(2, s.hitTest.vybuch.hits);

        Mir(s.hitTest.direction1, s.terc1.gameObject);
        Mir(s.hitTest.direction2, s.terc1.gameObject);
        EngineLoop.Step();
        Assert.Equal(2, s.terc1.curentHit);

        Klik();
        int zasahy = s.terc1.curentHit;
        Kroky(3);
        Assert.Equal(zasahy, s.terc1.curentHit);
    }

    /// <summary>
    /// Steam grows by 5 per step, so 24 steps give 120 with no steam. At 125 the rate becomes 10
    /// and the pO1 warning shows. After 200 more steps, 4 s, the rate drops to 0 and the count
    /// resets.
    /// </summary>
    [Fact]
    public void Para_az_nad_prahem_na_4_sekundy()
    {
        VodaVTreninku();
        Mir(s.hitTest.direction1, s.mainFire);
        Mir(s.hitTest.direction2, s.mainFire);
        Kroky(24);
        Assert.Equal(120, s.hitTest.mainFireSteam);
        Assert.Equal(0f, s.hitTest.steamPS.emission.rateOverTime);

        EngineLoop.Step();
        Assert.Equal(10f, s.hitTest.steamPS.emission.rateOverTime);
        Assert.True(s.mist.pO1.activeSelf);
        Kroky(199);
        Assert.Equal(10f, s.hitTest.steamPS.emission.rateOverTime);
        EngineLoop.Step();
        Assert.Equal(0f, s.hitTest.steamPS.emission.rateOverTime);
        Assert.Equal(0, s.hitTest.mainFireSteam);
    }

    /// <summary>
    /// After 1 s the range is 0.1, the flame rises from 2.44 to 2.646 and the collider moves from x
    /// 0.5 to 1.45. Once blockAll is set, finish fires only once, and the whole fire hides on the
    /// 1000th step, 20 s later.
    /// </summary>
    [Fact]
    public void J10_ohen_roste_a_voda_ho_uhasi_jednou()
    {
        var f = s.hitTest.topFire;
        int konce = 0;
        f.finish.AddListener(() => konce++);
        Krok(1f);
        Assert.Equal(0.1f, f.fireRange, 3);
        Assert.Equal(0.18f, f.fireTop.main.startLifetime, 3);
        Assert.Equal(2.646f, f.parentFire.localPosition.y, 3);
        Assert.Equal(1.45f, f.colliderParent.localPosition.x, 3);

        Krok(4f);
        s.sut.startTrenink();
        Klik();
        Kroky(1);
        Assert.Equal(0.484f, f.fireRange, 3);
        while (!f.blockAll) EngineLoop.Step();
        Kroky(50);
        Assert.Equal(1, konce);
        Assert.Equal(0f, f.smoke.emission.rateOverTime);
        Assert.True(s.php.gameObject.activeSelf);

        Kroky(949);
        Assert.True(f.parentFireAll.activeSelf);
        EngineLoop.Step();
        Assert.False(f.parentFireAll.activeSelf);
    }

    /// <summary>
    /// The fire collider and its marker sprite switch off on the 40th step, 0.8 s, after
    /// VodaVTreninku. They come back 150 steps, 3 s, later with status 0.
    /// </summary>
    [Fact]
    public void J11_kolider_se_po_statusEnd_na_3_s_vypne()
    {
        VodaVTreninku();
        var id = s.hitTest.topFire.colliderParent.GetComponent<ColiderTopFireID>();
        Kroky(39);
        Assert.True(id.bc.enabled);
        EngineLoop.Step();
        Assert.False(id.bc.enabled || id.kapka.enabled);

        Kroky(149);
        Assert.False(id.bc.enabled);
        EngineLoop.Step();
        Assert.True(id.bc.enabled && id.kapka.enabled);
        Assert.Equal(0, id.status);
    }

    /// <summary>
    /// The door opens and the front appears on the first step after 10 s. After 25 more steps the
    /// front stands at z 0.325. With water on col1 the stopped event fires once, on the 51st step.
    /// The colliders hide 50 steps later and the front 275 steps after that.
    /// </summary>
    [Fact]
    public void J12_celo_zastavene_vodou()
    {
        s.sut.startZasah();
        var v = s.hitTest.vybuch;
        int zastaveno = 0;
        v.expEliminated.AddListener(() => zastaveno++);
        Krok(10f);
        Assert.True(v.door.activeSelf);
        Assert.False(v.exp.activeSelf);
        EngineLoop.Step();
        Assert.False(v.door.activeSelf);
        Assert.True(v.exp.activeSelf && v.sh.activeSelf);

        Kroky(25);
        Assert.Equal(0.325f, v.exp.transform.position.z, 3);
        Klik();
        Mir(s.hitTest.direction1, v.col1);
        Mir(s.hitTest.direction2, v.col1);
        Kroky(50);
        Assert.Equal(0, zastaveno);
        EngineLoop.Step();
        Assert.Equal(1, zastaveno);
        float z = v.exp.transform.position.z;
        Kroky(49);
        Assert.Equal(1, zastaveno);
        Assert.Equal(z, v.exp.transform.position.z);
        Assert.True(v.col1.activeSelf);
        EngineLoop.Step();
        Assert.False(v.col1.activeSelf || v.col2.activeSelf);
        Assert.Equal((0f, 0f), (v.ps1.emission.rateOverTime, v.ps2.emission.rateOverTime));
        Kroky(274);
        Assert.True(v.exp.activeSelf);
        EngineLoop.Step();
        Assert.False(v.exp.activeSelf);
        Assert.False(s.mist.pC1.activeSelf);
    }

    /// <summary>
    /// A front that is not stopped by 12.1 s shows both curtain warnings and stands at expZEnd, and
    /// hits after that never stop it. In the second part, finish is invoked before the door time,
    /// so after 11 s the door stays and the front stays hidden.
    /// </summary>
    [Fact]
    public void Celo_nezastavene_varuje_a_zruseni_ho_nespusti()
    {
        s.sut.startZasah();
        var v = s.hitTest.vybuch;
        Krok(12.1f);
        Assert.True(s.mist.pC1.activeSelf && s.mist.pC2.activeSelf);
        Assert.Equal(v.expZEnd, v.exp.transform.position.z, 2);
        // The listener fails the test if hitsLimit + 1 late hits still count as a stop.
        v.expEliminated.AddListener(() => Assert.Fail("stopped after it ran out"));
        for (int i = 0; i <= v.hitsLimit; i++) v.addHit();

        Nacti("");
        s.sut.startZasah();
        EngineLoop.Step();
        s.hitTest.topFire.finish.Invoke();
        Krok(11f);
        Assert.True(s.hitTest.vybuch.door.activeSelf);
        Assert.False(s.hitTest.vybuch.exp.activeSelf);
    }

    [Fact]
    public void J13_terc_po_neededHits_jednou_skonci()
    {
        VodaVTreninku();
        int hotovo = 0;
        s.terc1.onFinished.AddListener(() => hotovo++);
        Mir(s.hitTest.direction1, s.terc1.gameObject);
        // y −100 puts the second ray below every collider, so only one hit lands per step.
        s.hitTest.direction2.position = new Vector3(0f, -100f, 0f);
        Kroky(5);
        Assert.True(s.terc1.gameObject.activeSelf);
        EngineLoop.Step();
        // Six single hits finish the target: it hides, enables Terc2, and its particle size
        // becomes 2. A further addHit does not raise onFinished again.
        Assert.Equal(1, hotovo);
        Assert.False(s.terc1.gameObject.activeSelf);
        Assert.True(s.terc1.next.activeSelf);
        Assert.Equal(2f, s.terc1.ps.main.startSize);
        s.terc1.addHit();
        Assert.Equal(1, hotovo);
    }

    /// <summary>
    /// The intensities stay at 1 for the first second, then vary within 0..15 and change within 0.3
    /// s. With on set to false they stay at 1.
    /// </summary>
    [Fact]
    public void J14_svetla_blikaji_jen_se_zapnutym_on()
    {
        var l = s.lights;
        Krok(1f);
        Assert.Equal((1f, 1f, 1f), (l.La.intensity, l.Lb.intensity, l.Lc.intensity));
        EngineLoop.Step();
        Assert.All(new[] { l.La, l.Lb, l.Lc }, x => Assert.InRange(x.intensity, 0f, 15f));
        float a = l.La.intensity;
        Krok(0.3f);
        Assert.NotEqual(a, l.La.intensity);

        Nacti("");
        s.lights.on = false;
        Krok(2f);
        Assert.Equal(1f, s.lights.La.intensity);
    }

    [Fact]
    public void J15_odeslani_vysledku()
    {
        using var server = new HttpListener();
        string adresa = $"http://127.0.0.1:{VolnyPort()}/";
        server.Prefixes.Add(adresa);
        server.Start();
        // The listener answers the first request with the body "ulozeno" and returns the form body
        // it received.
        var prijato = Task.Run(async () =>
        {
            var c = await server.GetContextAsync();
            string telo = new StreamReader(c.Request.InputStream).ReadToEnd();
            c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("ulozeno"));
            c.Response.Close();
            return telo;
        });
        Nacti(adresa);
        s.sut.startZasah();
        Krok(3f);
        Klik();
        Krok(1f);
        Assert.True(s.hitTest.topFire.blockAll);

        s.php.ti.text = "Pepa";
        string log = Vystup(() =>
        {
            s.php.submit();
            EngineLoop.Step();
        });
        // The posted typ is 2, which is the value J1 expects of xtyp in intervention mode, and cas
        // equals the shown output time. The server's answer is logged, and the scene rebuilds
        // after the step.
        Assert.Equal($"jmeno=Pepa&typ=2&cas={s.time.txVystCas.text}", prijato.Result);
        Assert.Contains("ulozeno", log);
        Assert.NotSame(s, Scena.aktualni);
    }

    [Fact]
    public void Odeslani_vypnute_nebo_nedostupne()
    {
        using var server = new HttpListener();
        string adresa = $"http://127.0.0.1:{VolnyPort()}/";
        server.Prefixes.Add(adresa);
        server.Start();
        var prijato = server.GetContextAsync();
        Nacti(adresa);
        // With sending turned off, no request arrives within 300 ms over five steps and the scene
        // is not rebuilt.
        s.php.doSenData = false;
        s.php.submit();
        Kroky(5);
        Assert.False(prijato.Wait(300));
        Assert.Same(s, Scena.aktualni);

        // Nothing listens on this port, so the connection error is logged, and the scene is still
        // rebuilt.
        Nacti($"http://127.0.0.1:{VolnyPort()}/");
        string log = Vystup(() =>
        {
            s.php.submit();
            EngineLoop.Step();
        });
        Assert.Contains("refused", log);
        Assert.NotSame(s, Scena.aktualni);
    }

    [Fact]
    public void J16_odkazy_jdou_do_OpenURL()
    {
        string log = Vystup(() =>
        {
            s.url.openPlus();
            s.url.openHelp();
            s.url.openSYNETRO();
        });
        // Each link writes one OpenURL line through the stub, in the order the methods were
        // called.
        Assert.Equal($"OpenURL {s.url.urlPlus}\nOpenURL {s.url.urlHelp}\nOpenURL {s.url.urlSynetro}\n", log);
    }
}
