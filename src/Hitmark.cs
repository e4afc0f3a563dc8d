/*
 * Shows hit markers on the screen for the local player's hits, with optional damage, DPS and
 * target-health text. Once the owning player is the local player, Init hooks PlayHitmark to the
 * player's Player2dSFX hitmarkAction. Each hit picks the next marker from one of two fixed pools:
 * a normal pool, or a second pool when the multiplier is above 1.2. It then runs DoHitmark on that
 * marker as a coroutine, which keeps the marker on the hit's world position for a short time. When
 * damage numbers are on, addDps keeps a one-second running sum of damage.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Hitmark : MonoBehaviour
{
    /// <summary>
    /// Pool of markers for normal hits, reused in a ring; each entry holds its RectTransform and
    /// the coroutine now animating it.
    /// </summary>
    public HitmarkInstance[] markObject;

    int currentMarkID;

    /// <summary>
    /// Pool for hits whose multiplier is above 1.2, reused in the same way as markObject.
    /// </summary>
    public HitmarkInstance[] markObjectHS;

    int currentMarkHSID;

    Camera cam;

    Player player;

    bool inited;

    internal bool showDmgNumbers;
    internal bool showTargetHP;
    internal float dps;

    void Init()
    {
        if (inited)
            return;

        // Camera used later to project hit positions to screen space; DoHitmark needs it, so
        // markers only work after Init has run.
        cam = player.m_playerCamera.GetComponent<Camera>();
        player.transform.root.GetComponentInChildren<Player2dSFX>().hitmarkAction += PlayHitmark;

        inited = true;
    }

    void Start()
    {
        player = transform.root.GetComponent<Player>();
    }

    void Update()
    {
        // Init only runs for the player that is Player.localPlayer, so other players' Hitmark
        // components never subscribe and never show markers.
        if (Player.localPlayer && player == Player.localPlayer && !inited)
        {
            Init();
        }
    }

    public void PlayHitmark(Vector3 pos, float dmg, float multiplier, Damagable damagable, float healing)
    {
        // From here on dmg includes the multiplier; both the DPS sum and the marker scale and text
        // use the scaled value.
        dmg *= multiplier;

        if (showDmgNumbers)
        {
            addDps(dmg * PlayerDeath.globalDmgMultiplier);
        }

        if (multiplier > 1.2f)
        {
            // The index advances before use and wraps to 0, so in a pool of 3 the order is 1, 2,
            // 0, 1, and so on.
            currentMarkHSID++;
            if (currentMarkHSID >= markObjectHS.Length)
                currentMarkHSID = 0;


            // The chosen marker may still be animating an older hit; stopping that coroutine first
            // keeps two coroutines from moving the same marker.
            if (markObjectHS[currentMarkHSID].cor != null)
                StopCoroutine(markObjectHS[currentMarkHSID].cor);
            markObjectHS[currentMarkHSID].cor = StartCoroutine(DoHitmark(markObjectHS[currentMarkHSID].trans, "HitmarkAnim", pos, dmg, multiplier, damagable));
        }
        else
        {
            currentMarkID++;
            if (currentMarkID >= markObject.Length)
                currentMarkID = 0;

            if (markObject[currentMarkID].cor != null)
                StopCoroutine(markObject[currentMarkID].cor);
            markObject[currentMarkID].cor = StartCoroutine(DoHitmark(markObject[currentMarkID].trans, "HitmarkAnim", pos, dmg, multiplier, damagable));
        }
    }

    IEnumerator DoHitmark(RectTransform t, string anim, Vector3 pos, float dmg, float multiplier, Damagable dam)
    {
        t.GetComponent<Animator>().Play(anim, 0, 0);

        // Example: dmg 20 gives 0.5, which is clamped up to 0.7; dmg 80 gives a scale of 2;
        // anything above 120 stays at 3.
        t.transform.localScale = Vector3.one * Mathf.Clamp(dmg / 40, 0.7f, 3);

        var life = 0f;
        var lifetime = 0.1f;
        if (showDmgNumbers || showTargetHP)
            t.gameObject.SetActive(true);

        if (showDmgNumbers || showTargetHP)
        {
            t.transform.GetChild(0).gameObject.SetActive(true);
            if (showDmgNumbers)
            {


                // Starting life at -0.1 against a lifetime of 0.1 keeps a marker with text up for
                // about 0.2 seconds, twice as long as a plain one.
                life = -0.1f;

                TextMeshProUGUI text = t.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
                float damage = dmg * PlayerDeath.globalDmgMultiplier;
                text.text = "DMG: " + damage.ToString("F0") + "\nDPS: " + dps.ToString("F0");
            }

            // When both options are on, this text replaces the damage text set just above, so only
            // the target's health is shown.
            if (showTargetHP && dam)
            {
                PlayerDeath p = dam.transform.root.GetComponent<PlayerDeath>();
                if (p)
                {
                    TextMeshProUGUI text = t.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
                    float targetHP = p.health * p.GetComponent<Player>().stats.Health();
                    text.text = targetHP.ToString("F0") + "%";
                    life = -0.1f;
                }
            }
        }
        else
        {
            t.transform.GetChild(0).gameObject.SetActive(false);
        }

        while (life < lifetime)
        {
            life += Time.deltaTime;

            // A z of zero or less in camera space means the hit is behind the camera, so the
            // marker is hidden for that frame rather than drawn at a mirrored screen point.
            if (cam.transform.InverseTransformPoint(pos).z > 0)
            {
                t.position = cam.WorldToScreenPoint(pos);
                t.gameObject.SetActive(true);
            }
            else
            {
                t.position = cam.WorldToScreenPoint(pos);
                t.gameObject.SetActive(false);
            }

            yield return null;
        }


        t.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the hit to the sum, then takes it off one second later, so dps is the damage of the
    /// past second. Each call runs on its own, so overlapping hits stack.
    /// </summary>
    async void addDps(float damage)
    {
        dps += damage;
        Player.localPlayer.stats.SetDps(dps);

        await System.Threading.Tasks.Task.Delay(1000);

        dps -= damage;
        Player.localPlayer.stats.SetDps(dps);
    }

    internal float GetDps()
    {
        return dps;
    }
}
