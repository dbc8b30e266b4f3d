using UnityEngine;

//On every avatar: its HUD texts, health, cooldown rate, team, buffs and ammo.
public class AvatarCom : MonoBehaviour
{
    public UnityEngine.UI.Text Gametext;
    public UnityEngine.UI.Text runicTimer;
    public UnityEngine.UI.Text timeronTop;

    public double currentHealth;
    public float cooldownPerSecond;
    public int Team;
    public bool doubledamage;

    public int ammo;
    public int bulletsToGive;

    public bool nearRegen;
    public bool nearLift;

    float matchEnd;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = GetComponent<AvatarSetup>().maxHP;
        matchEnd = Time.time + 420;
    }

    // Update is called once per frame
    void Update()
    {
        // The match's remaining whole seconds, counting down from 420. powerunemain parses this text.
        timeronTop.text = Mathf.CeilToInt(Mathf.Clamp(matchEnd - Time.time, 0, 420)).ToString();
    }

    public int myrole()
    {
        return GetComponent<AvatarSetup>().returnchra();
    }

    public void stockAmmo(int amount)
    {
        ammo += amount;
    }

    //Bullets carried to hand on to others
    public void giveAmmo(int amount)
    {
        bulletsToGive += amount;
    }

    public void closetoregen(bool close)
    {
        nearRegen = close;
    }

    public void closenough(bool close)
    {
        nearLift = close;
    }
}
