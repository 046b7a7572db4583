/*
 * Mirrors the other fighter class with the roles swapped: it faces and hurts the object in its
 * Elon field, reads that object's Elon component and reacts to colliders tagged Elon. Moves set
 * the opponent's per-hit damage and arm this fighter's hands or feet, Damage lowers its own bar,
 * and a hit while the opponent's Finishers flag is set becomes a KO.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Mark : MonoBehaviour
{
    /// <summary>
    /// Must carry an Elon component; every move and the trigger handler fetch it with GetComponent.
    /// </summary>
    public GameObject Elon;

    Animator anim;
    public Image health;
    public Collider Hand1;
    public Collider Hand2;
    public Collider Foot1;
    public Collider Foot2;
    public Text score;
    /// <summary>
    /// Counts this fighter's own knockouts, raised in KO.
    /// </summary>
    int Markscore;
    /// <summary>
    /// Switched off by DISABLECOLL and KO; nothing in this class switches them on.
    /// </summary>
    public Collider Hand3;
    public Collider Hand4;
    public Collider Foot3;
    public Collider Foot4;
    /// <summary>
    /// Per-hit loss used by Damage, written by the opponent's moves.
    /// </summary>
    public float IncreaseDamage;

    public ParticleSystem Explode;
    /// <summary>
    /// Raised by Finisher and cleared by the opponent's OnTriggerEnter after it turns the next hit
    /// into a KO.
    /// </summary>
    public bool Finishers;
        float healthLeft = 1;
    // Start is called before the first frame update
    void Start()
    {
        this.anim = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
      transform.LookAt(Elon.transform);
    }
    public void Kick()
    {
      // Kicks cost the opponent 0.03 per hit with only the feet armed; Range(1,4) picks Kicking 1,
      // 2 or 3.
      Elon.GetComponent<Elon>().IncreaseDamage = 0.03f;
      Hand1.enabled = false;
      Hand2.enabled = false;
      Foot1.enabled = true;
      Foot2.enabled = true;
      DISABLECOLL();
      anim.Play("Kicking " + UnityEngine.Random.Range(1,4));
    }
    public void Punch()
    {
      Elon.GetComponent<Elon>().IncreaseDamage = 0.01f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();

      anim.Play("Punch " + UnityEngine.Random.Range(1, 3));
    }
    public void ComboPunch()
    {
      Elon.GetComponent<Elon>().IncreaseDamage = 0.01f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      // Range(1, 2) can only return 1, so this always plays Combo Punch 1.
      anim.Play("Combo Punch " + UnityEngine.Random.Range(1, 2));
    }
    /// <summary>
    /// Refills the bar, adds one to Markscore and disables all eight colliders so no further hits
    /// register; Defeat calls the opponent's Victory as well, so it runs twice.
    /// </summary>
    public void KO()
    {
        health.fillAmount = 1;
        healthLeft = 1;
      Defeat();
      Markscore = Markscore + 1;
      score.text = Markscore.ToString();
      Elon.GetComponent<Elon>().Victory();
      Hand1.enabled = false;
      Hand2.enabled = false;
      Foot1.enabled = false;
      Foot2.enabled = false;
      Hand3.enabled = false;
      Hand4.enabled = false;
      Foot3.enabled = false;
      Foot4.enabled = false;
      anim.Play("Knocked Out 2");

    }
    public void Finisher()
    {
        // Only Hand2 is armed for the finishing blow.
        Hand1.enabled = false;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      Finishers = true;
      anim.Play("Finisher");
    }
    public void Defeat()
    {

      Elon.GetComponent<Elon>().Victory();
      anim.Play("Defeat");
    }
    public void Taunt()
    {
      Hand1.enabled = false;
      Hand2.enabled = false;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      anim.Play("Taunt");

    }
    public void Victory()
    {
      Hand1.enabled = false;
      Hand2.enabled = false;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      anim.Play("Victory");


    }
    public void UpperCut()
    {
      Elon.GetComponent<Elon>().IncreaseDamage = 0.04f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      anim.Play("Uppercut");
    }
    /// <summary>
    /// A KO happens only when a hit arrives while the bar is exactly 0. healthLeft can go below
    /// zero, but the bar is clamped to 0, so the next hit is then a KO.
    /// </summary>
    public void Damage()
    {
      anim.Play("Damage "+UnityEngine.Random.Range(1,3));
      if (health.fillAmount == 0)
      {
        KO();
        health.fillAmount = 1;
        healthLeft = 1;
        
      }
      else
      {
        // Example: at 0.03 per hit from full, hit 34 takes healthLeft to about -0.02, the bar
        // clamps to 0 and hit 35 is the KO.
        healthLeft = healthLeft - IncreaseDamage;
        health.fillAmount = healthLeft;
      }
    }
    public void DISABLECOLL()
    {
        Hand3.enabled = false;
        Hand4.enabled = false;
        Foot3.enabled = false;
        Foot4.enabled = false;
    }
    /// <summary>
    /// Only colliders tagged Elon count; the opponent's Finishers flag decides between a KO, after
    /// which the flag is cleared, and Damage.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Elon" && Elon.GetComponent<Elon>().Finishers == true)
        {
            KO();
            Elon.GetComponent<Elon>().Finishers = false;
        }
        else if (other.gameObject.tag == "Elon" && Elon.GetComponent<Elon>().Finishers == false)
        {
            Damage();
        }
    }
}
