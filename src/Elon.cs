/*
 * Drives one fighter: it turns to face the opponent every frame, and each public move arms its
 * hand or foot colliders, sets how much the opponent loses per hit and plays a randomly numbered
 * animation state. When a collider tagged Mark enters this object's trigger, OnTriggerEnter
 * applies Damage, or a KO if the opponent's Finishers flag is set. Start fetches the Animator from
 * this same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Elon : MonoBehaviour
{
    /// <summary>
    /// The opponent; the moves, Update and OnTriggerEnter call GetComponent&lt;Mark&gt;() on it, so
    /// it must carry a Mark component.
    /// </summary>
    public GameObject Mark;

    Animator anim;
    public Image health;
    public Collider Hand1;
    public Collider Hand2;
    public Collider Foot1;
    public Collider Foot2;
    public Text score;
    /// <summary>
    /// Counts this fighter's own knockouts: KO adds one and writes it to score.
    /// </summary>
    int elonscore;
    /// <summary>
    /// Nothing in this class turns Hand3, Hand4, Foot3 or Foot4 on; DISABLECOLL and KO only switch
    /// them off.
    /// </summary>
    public Collider Hand3;
    public Collider Hand4;
    public Collider Foot3;
    public Collider Foot4;

       /// <summary>
       /// Taken off healthLeft on each hit in Damage; the opponent's moves set it before the blow
       /// lands (0.01 punch or combo, 0.03 kick, 0.04 uppercut).
       /// </summary>
       public float IncreaseDamage;
    public ParticleSystem Explode;
    /// <summary>
    /// Set by Finisher; the opponent's OnTriggerEnter reads it to turn its next hit from this
    /// fighter into a KO, then clears it.
    /// </summary>
    public bool Finishers;
    /// <summary>
    /// Unlike health.fillAmount, this can drop below zero.
    /// </summary>
    float healthLeft = 1;

    private void Start()
    {
        this.anim = this.gameObject.GetComponent<Animator>();
    }



    void Update()
    {
        // Runs every frame, so the fighter keeps facing the opponent as either one moves.
        transform.LookAt(Mark.transform);
    }
    public void Kick()
    {
      // Kicks cost the opponent 0.03 per hit, and only the foot colliders are armed, so hand
      // contact does not count.
      Mark.GetComponent<Mark>().IncreaseDamage = 0.03f;
      Hand1.enabled = false;
      Hand2.enabled = false;
      Foot1.enabled = true;
      Foot2.enabled = true;
      DISABLECOLL();
      // Random.Range with ints excludes the upper bound, so this picks Kicking 1, 2 or 3.
      anim.Play("Kicking " + UnityEngine.Random.Range(1,4));
    }
    public void Punch()
    {
      Mark.GetComponent<Mark>().IncreaseDamage = 0.01f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      // Range(1, 3) picks Punch 1 or Punch 2.
      anim.Play("Punch " + UnityEngine.Random.Range(1, 3));
    }
    public void ComboPunch()
    {
      Mark.GetComponent<Mark>().IncreaseDamage = 0.01f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      anim.Play("Combo Punch " + UnityEngine.Random.Range(1, 3));
    }
    /// <summary>
    /// Refills this fighter's bar, credits the knockout to elonscore, tells the opponent to
    /// celebrate and switches off all eight colliders. Defeat also calls the opponent's Victory, so
    /// it runs twice, and Knocked Out 2 is the last state requested here.
    /// </summary>
    public void KO()
    {
      health.fillAmount = 1;
      healthLeft = 1;
      Defeat();
      elonscore = elonscore + 1;
      score.text = elonscore.ToString();
      Mark.GetComponent<Mark>().Victory();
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
      // Only Hand2 is armed; Finishers tells the opponent that the next contact from this fighter
      // is a KO.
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

      Mark.GetComponent<Mark>().Victory();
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
      Mark.GetComponent<Mark>().IncreaseDamage = 0.04f;
      Hand1.enabled = true;
      Hand2.enabled = true;
      Foot1.enabled = false;
      Foot2.enabled = false;
      DISABLECOLL();
      anim.Play("Uppercut");
    }
    public void Damage()
    {
      anim.Play("Damage "+UnityEngine.Random.Range(1,3));
      // This is an exact float comparison. fillAmount is clamped to 0..1, so once healthLeft falls
      // below zero the bar reads exactly 0 and the next hit is a KO.
      if (health.fillAmount == 0)
      {
        KO();
        health.fillAmount = 1;
        healthLeft = 1;
        
      }
      else
      {
        // Example: with IncreaseDamage 0.03 from full, 33 hits leave about 0.01 and hit 34 about
        // -0.02; the bar then shows 0 and hit 35 is a KO.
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
    /// Only objects tagged Mark count; the opponent's Finishers flag picks between a KO, after
    /// which the flag is cleared, and ordinary damage.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Mark" && Mark.GetComponent<Mark>().Finishers == true)
        {
            KO();
            Mark.GetComponent<Mark>().Finishers = false;
        }
        else if (other.gameObject.tag == "Mark" && Mark.GetComponent<Mark>().Finishers == false)
        {
            Damage();
        }
    }
}
