/*
 * Turns lines in a text file of live-stream events into fighter moves. Update reads the file about
 * once a second into Lines; LoopThroughGifts turns them into per-kind tallies, FireMoves picks one
 * like-or-comment move and one gift move for each side and trims the consumed lines from the file,
 * and Resetgifts zeroes the tallies for the next poll. A separate trigger handler keeps five
 * country scores from the names of colliding objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Polls Gift.txt once a second. Each line names a gift or event, counts are tallied, actions are
/// fired, and then the lines read are removed from the file.
/// </summary>
public class GiftSystem : MonoBehaviour
{
    /// <summary>
    /// Gift.txt inside Application.dataPath, set in Start and also shown in the path text.
    /// </summary>
    string filepath;
    string[] Lines;
    float timePassed;
    /// <summary>
    /// Tallies for the current poll; Resetgifts zeroes all of them except like.
    /// </summary>
    float rose = 0;
    float tiktok = 0;
    float fingerheart = 0;
    float mic = 0;
    float gamepad = 0;
    float lollipop = 0;
    float gamecontroller = 0;
    float treasurechest = 0;
    float lion = 0;
    float goldensportscar = 0;
    float like;
    float follow;
    float share;
    float comment;
    public Text path;
    /// <summary>
    /// Turn flags: boolmark and boolelon alternate 5-like batches between the fighters, boolmark2
    /// and boolelon2 alternate comment taunts.
    /// </summary>
    bool boolelon = false;
    bool boolmark = false;
    bool boolelon2 = false;
    bool boolmark2 = false;
    public float Unit;
    public Text LebScore;
    public Text UAEScore;
    public Text SaudiScore;
    public Text QatarScore;
    public Text KuwaitScore;
    /// <summary>
    /// Country totals raised by OnTriggerEnter.
    /// </summary>
    int intLebScore;
    int intUAEScore;
    int intSaudiScore;
    int intQatarScore;
    int intKuwaitScore;

   public Mark mark;
    public Elon elon;
    // Start is called before the first frame update
    void Start()
    {
        filepath = Application.dataPath + "/Gift.txt";
        path.text = filepath;
    }

    // Update is called once per frame
    void Update()
    {

        // The timer is set to 0 after a poll rather than reduced by one second, so leftover time
        // is dropped.
        timePassed += Time.deltaTime;
        // Gift.txt must exist: File.ReadAllLines throws otherwise, before timePassed is reset, so
        // the read is retried on every following frame.
        if (timePassed > 1)
        {
          // The file is read again on every poll. Lines written after this read stay in the file
          // for the next poll.
          Lines = File.ReadAllLines(filepath);
          LoopThroughGifts();
        timePassed =0;

        }

    }

   public void LoopThroughGifts()
    {

      foreach (string gift in Lines)
        {

          // Each line is lowercased and trimmed and must match a name exactly; unknown lines add
          // to no tally but are still removed by FireMoves. rose and tiktok form their own chain,
          // so every line is also tested against the chain below.
          if (gift.ToLower().Trim() == "rose")
          {
            rose++;
          }
          else if (gift.ToLower().Trim() == "tiktok")
          {
            tiktok++;
          }
          if (gift.ToLower().Trim() == "finger heart")
          {
            fingerheart++;
          }
          else if(gift.ToLower().Trim() =="mic")
          {
            mic++;
          }
          else if(gift.ToLower().Trim() =="gamepad")
          {
            // Weighted gifts add 2, 5 or 20, but FireMoves only checks whether each count is at
            // least 1.
            gamepad = gamepad + 2;
          }
          else if(gift.ToLower().Trim() == "lollipop")
          {
            lollipop = lollipop + 2;
          }

          else if(gift.ToLower().Trim() == "game controller")
          {
            gamecontroller = gamecontroller + 5;
          }
          else if(gift.ToLower().Trim() =="treasure chest")
          {
            treasurechest = treasurechest + 5;
          }

          else if(gift.ToLower().Trim() == "lion")
          {
            lion = lion + 20;
          }
          else if(gift.ToLower().Trim() == "golden sports car")
          {
            goldensportscar = goldensportscar + 20;
          }
          else if(gift.ToLower().Trim() == "like")
          {
            like++;
          }
          else if(gift.ToLower().Trim() == "follow"){
            follow = follow + 0.5f;
          }
          else if(gift.ToLower().Trim() == "share"){
            share = share + 0.5f;
          }
          else if(gift.ToLower().Trim() == "comment"){
            // Comments add 0.5 each; FireMoves only tests comment > 0, so one comment line is
            // enough for a taunt.
            comment = comment + 0.5f;
          }

        }
        // FireMoves must run before Resetgifts because it reads the tallies.
        FireMoves();
        Resetgifts();
}
    public void FireMoves()
    {
      // With an empty file nothing fires and the file is not rewritten, though the tallies are
      // still reset.
      if (Lines.Length > 0)
      {
      // Needs 5 likes. The like count is not cleared in Resetgifts, so likes
      // below 5 carry over to later polls.
      if(like >= 5 && boolmark == false)
      {
        like = 0;
        // Flipping boolmark on and boolelon off hands the next 5-like batch to the elon.Punch
        // branch below, which flips them back, so batches alternate Mark, Elon, Mark.
        boolmark = true;
        boolelon = false;
        mark.Punch();
      }else if(comment > 0 && boolmark2 == false){
        // Comment taunts alternate the same way, but only on polls where the like branch above did
        // not fire.
        comment = 0;
        boolmark2 = true;
        boolelon2 = false;
        mark.Taunt();
      }
      // One gift move per side per poll, checked in the order lion, game controller, gamepad, mic,
      // rose; lower gifts in the same poll are dropped by Resetgifts. Example: lines mic, rose and
      // tiktok call mark.Kick and elon.Punch, and the rose is lost. A lion calls elon.Finisher.
      if(lion >= 1)
      {
        elon.Finisher();
      }else if(gamecontroller >= 1)
      {
        mark.ComboPunch();
      }
      else if (gamepad >= 1)
      {
        mark.UpperCut();
      }
      else if(mic >=1)
      {
        mark.Kick();
      }
      else if (rose >= 1)
      {
        mark.Punch();
      }

        // Runs after the Mark block, so it sees like already zeroed when that block fired this
        // poll.
        if(like >= 5 && boolelon == false)
        {
          like = 0;
          boolmark = false;
          boolelon = true;
          elon.Punch();

        }else if(comment > 0 && boolelon2 == false)
        {
          comment = 0;
          boolmark2 = false;
          boolelon2 = true;
          elon.Taunt();
        }
      // Elon side order: golden sports car (mark.Finisher), treasure chest, lollipop, finger
      // heart, tiktok.
      if(goldensportscar>=1)
      {
        mark.Finisher();
      }
      else if(treasurechest >= 1)
      {
        elon.ComboPunch();
      }
      else if (lollipop >= 1)
      {
        elon.UpperCut();
      }
      else if (fingerheart>=1)
      {
        elon.Kick();
      }
      else if(tiktok>=1)
      {
        elon.Punch();
      }
      // Removes the lines read so they are not counted again; lines appended since stay.
      File.WriteAllLines(filepath, File.ReadAllLines(filepath).Skip(Lines.Length)); }
    }
    public void Resetgifts()
    {
      tiktok = 0;
      rose = 0;
      gamepad = 0;
      lollipop = 0;
      mic = 0;
      fingerheart = 0;
      gamecontroller = 0;
      treasurechest = 0;
      lion = 0;
      goldensportscar = 0;
      follow = 0;
      share = 0;
      comment = 0;

    }
    /// <summary>
    /// Matches entering objects by exact GameObject name; each of the five names adds one to its
    /// country total and refreshes that label, and any other name is ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.name == "Lebanon")
        {
            intLebScore = intLebScore + 1;
            LebScore.text = intLebScore.ToString();
        }
       if(other.gameObject.name == "Kuwait")
        {
            intKuwaitScore = intKuwaitScore + 1;
            KuwaitScore.text = intKuwaitScore.ToString();
        }
      if(other.gameObject.name == "Saudi")
        {
            intSaudiScore = intSaudiScore + 1;
            SaudiScore.text = intSaudiScore.ToString();
        }
      if(other.gameObject.name == "Qatar")
        {
            intQatarScore = intQatarScore + 1;
            QatarScore.text = intQatarScore.ToString();
        }
      if(other.gameObject.name == "UAE")
        {
            intUAEScore = intUAEScore + 1;
            UAEScore.text = intUAEScore.ToString();
        }
    }
}
