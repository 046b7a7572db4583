/*
 * Connects live-stream events from TikTokLiveSharp to the two fighters. Start subscribes five
 * handlers to the TikTokLiveManager singleton; gift events map gift names straight to PlayMove,
 * while chat and like events are buffered in lists and every second entry triggers a taunt or
 * punch, alternating fighters through one shared pair of turn flags. Update maps ten keys to the
 * same moves, and the LoopThrough methods read the lists through their own counters.
 */
using System;
using System.Collections.Generic;
using TikTokLiveSharp.Client;
using TikTokLiveSharp.Events;
using UnityEngine;
using UnityEngine.UI;

namespace TikTokLiveUnity.Manager
{
    public class Manager : MonoBehaviour
    {
        /// <summary>
        /// The entry at the current counter split at '#' into lowercased name and action text; the
        /// handlers overwrite these on each event.
        /// </summary>
        string[] NewNameLikes;
        string[] NewNameComments;
        GameObject CowboyUser;
        GameObject CowboyUser2;
        public List<string> Likes;
        public List<string> Comments;
        public List<string> Shares;
        public List<string> Follows;
        public List<string> Gifts;
        float timePassed;
        float timePassedLikes;
        float timePassedComments;
        float timePassedFollow;
        float timePassedShare;
        float timePassedGifts;
        /// <summary>
        /// Read positions into the lists; only the LoopThrough methods advance them, and the
        /// handlers index the lists with them.
        /// </summary>
        int counterLikes = 0;
        int counterComment = 0;
        int counterFollow = 0;
        int counterShare = 0;
        int counterGift = 0;
       bool Go;
       bool GoLike = false;
       bool GoComment = false;
       bool GoFollow = false;
       bool GoGift = false;
       bool GoShare = false;
        string strGift;
        public Text realtime;
        float rose = 0;
        float tiktok = 0;
        public Mark mark;
        public Elon elon;
        /// <summary>
        /// Shared by chat and like events, so whichever of the two fires next goes to the other
        /// fighter.
        /// </summary>
        bool boolmark2 = false;
        bool boolelon2 = false;



        /// <summary>
        /// Looks up the singleton on each use; it must exist when Start runs.
        /// </summary>
        private TikTokLiveManager mgr => TikTokLiveManager.Instance;
        // Start is called before the first frame update
        void Start()
        {
               mgr.OnGift += OnGift;
              mgr.OnChatMessage += OnChatMessage;
               mgr.OnFollow += OnFollow;
              mgr.OnShare += OnShare;
             mgr.OnLike += OnLike;
        }

        // Update is called once per frame
        void Update()
        {
          // Test keys: Q, E, T, U, O send moves 1 to 5 to Elon and W, R, Y, I, P the same moves to
          // Mark, so O knocks out Elon and P knocks out Mark.
          if (Input.GetKeyDown(KeyCode.Q))
        {
            PlayMove("Elon",1);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            PlayMove("Mark",1);
        }
          if (Input.GetKeyDown(KeyCode.E))
        {
            PlayMove("Elon",2);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayMove("Mark",2);
        }
          if (Input.GetKeyDown(KeyCode.T))
        {
            PlayMove("Elon",3);
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            PlayMove("Mark",3);
        }
          if (Input.GetKeyDown(KeyCode.U))
        {
            PlayMove("Elon",4);
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            PlayMove("Mark",4);
        }
          if (Input.GetKeyDown(KeyCode.O))
        {
            PlayMove("Elon",5);
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayMove("Mark",5);
        }
        }

      public void LoopThroughLikes()
        {

          // The counter moves before the bounds check, so the first call reads index 1; once it
          // reaches Count nothing is read until more entries arrive.
          counterLikes = counterLikes + 1;

          if(counterLikes < Likes.Count){
          if(Likes[counterLikes].ToLower().Trim().Contains("rose") || Likes[counterLikes].ToLower().Trim().Contains("liked"))
          {
            rose = rose + 1;
          }

          // Resetgifts runs right after the match, so rose is back to 0 before the method returns.
          Resetgifts();
     }
    }
       public void LoopThroughComments()
        {

          counterComment = counterComment + 1;

          if(counterComment < Comments.Count){
          // Same pattern as LoopThroughLikes, matching tiktok or commented in Comments.
          if(Comments[counterComment].ToLower().Trim().Contains("tiktok") || Comments[counterComment].ToLower().Trim().Contains("commented"))
          {
            tiktok = tiktok + 1;
          }

        Resetgifts();
      }
    }
      public void LoopThroughFollows()
        {

          counterFollow = counterFollow + 1;

          if(counterFollow < Follows.Count){
          // Reads Follows, while OnFollow appends to Comments.
          if(Follows[counterFollow].ToLower().Trim().Contains("tiktok") || Follows[counterFollow].ToLower().Trim().Contains("followed"))
          {
            tiktok = tiktok + 1;
          }
          Resetgifts();
      }
    }
      public void LoopThroughGifts()
        {

          counterGift = counterGift + 1;

          if(counterGift < Gifts.Count){
          // Gift entries hold the diamond cost and Gifted, which ToLower turns into gifted for
          // this match.
          if(Gifts[counterGift].ToLower().Trim().Contains("tiktok") || Gifts[counterGift].ToLower().Trim().Contains("gifted"))
          {
            tiktok = tiktok + 1;
          }
          Resetgifts();
        }
    }
      public void LoopThroughShares()
        {

          counterShare = counterShare + 1;

          if(counterShare < Shares.Count){
          if(Shares[counterShare].ToLower().Trim().Contains("tiktok") || Shares[counterShare].ToLower().Trim().Contains("shared"))
          {
            tiktok = tiktok + 1;
          }
          Resetgifts();
      }
    }
    /// <summary>
    /// Clears only rose and tiktok; lists and counters are kept.
    /// </summary>
    public void Resetgifts()
    {
      tiktok = 0;
      rose = 0;
    }

    /// <summary>
    /// The fighter named plays the move: 1 punch, 2 kick, 3 uppercut, 4 combo, 5 KO. Any other
    /// fighter or move does nothing.
    /// </summary>
    void PlayMove(string fighter, int move)
    {
        // Fighter names are case-sensitive; move 5 calls KO on the named fighter, so that fighter
        // is knocked out and the other plays Victory.
        switch (fighter)
        {
            case "Elon":
                {
                    if (move == 1)
                    {
                        elon.Punch();
                    }
                    else if (move == 2)
                    {
                        elon.Kick();
                    }
                    else if (move == 3)
                    {
                        elon.UpperCut();
                    }
                    else if (move == 4)
                    {
                        elon.ComboPunch();
                    }
                    else if (move == 5)
                    {
                        elon.KO();
                    }
                }
                break;
            case "Mark":
                {
                    if (move == 1)
                    {
                        mark.Punch();
                    }
                    else if (move == 2)
                    {
                        mark.Kick();
                    }
                    else if (move == 3)
                    {
                        mark.UpperCut();
                    }
                    else if (move == 4)
                    {
                        mark.ComboPunch();
                    }
                    else if (move == 5)
                    {
                        mark.KO();
                    }
                }
                break;
        }
    }
        private void OnChatMessage(TikTokLiveClient sender, Chat chat)
        {
            // Entries take the form nickname + '# commented', so splitting at '#' gives the
            // lowercased name and ' commented'.
            strGift = chat.Sender.NickName + "# commented";
              Comments.Add(strGift);
              // Indexed by counterComment, which only LoopThroughComments advances; while it is 0
              // this is the first entry since the last clear.
              NewNameComments = Comments[counterComment].ToLower().Split('#');
              GoComment = true;
            // The check passes on the second entry since the list was cleared, so every two chat
            // messages give one taunt. Example from the start: messages 1 and 2 make Mark taunt, 3
            // and 4 make Elon taunt.
            if(Comments.Count > 1 && boolmark2 == false)
          {
            Comments.Clear();
            boolmark2 = true;
            boolelon2 = false;
            mark.Taunt();
          }else if(Comments.Count > 1 && boolelon2 == false){
            Comments.Clear();
            boolmark2 = false;
            boolelon2 = true;
            elon.Taunt();
          }
        }

    private void OnFollow(TikTokLiveClient sender, Follow follow)
    {
         strGift = follow.User.NickName + "# followed";
              // Follows go into Comments, so a follow followed by one chat message is enough for
              // that message to trigger a taunt.
              Comments.Add(strGift);
              NewNameComments = Comments[counterComment].ToLower().Split('#');
              GoFollow = true;
    }

     private void OnShare(TikTokLiveClient sender, Share share)
    {
         strGift = share.User.NickName + "# shared";
              // Shares are collected but start no move here.
              Shares.Add(strGift);
              NewNameComments = Shares[counterShare].ToLower().Split('#');
              GoShare = true;
    }
        private void OnLike(TikTokLiveClient sender, Like like)
        {
          strGift = like.Sender.NickName + "# liked";
            Likes.Add(strGift);
            NewNameLikes = Likes[counterLikes].ToLower().Split('#');
            GoLike = true;
            // Same two-entry rule and the same turn flags as chat, so a like pair after a chat
            // pair that made Mark taunt makes Elon punch.
            if(Likes.Count > 1 && boolmark2 == false)
          {
            Likes.Clear();
            boolmark2 = true;
            boolelon2 = false;
            mark.Punch();
          }else if(Likes.Count > 1 && boolelon2 == false){
            Likes.Clear();
            boolmark2 = false;
            boolelon2 = true;
            elon.Punch();
          }
        }

    /// <summary>
    /// Each gift event plays one move picked by its lowercased name; any other name is still logged
    /// and added to Gifts but plays nothing.
    /// </summary>
    private void OnGift(TikTokLiveClient sender, TikTokLiveSharp.Events.Objects.TikTokGift gift)
    {
      Debug.Log(gift.Gift.Name.ToLower());
     // Stores the diamond cost, not the gift name, with the marker LoopThroughGifts matches on.
     strGift = gift.Gift.DiamondCost.ToString() + "# Gifted";
       Gifts.Add(strGift);
       GoGift = true;
           // rose and tiktok sit in their own chain, so other names are tested again below, but no
           // name can match more than one branch.
           if (gift.Gift.Name.ToLower() == "rose")
           {

               PlayMove("Elon", 1);

          }
          else if (gift.Gift.Name.ToLower() == "tiktok")
          {

              PlayMove("Mark", 1);

          }
          if (gift.Gift.Name.ToLower() == "finger heart")
          {

              PlayMove("Elon", 2);

          }
          else if (gift.Gift.Name.ToLower() == "mic")
          {

              PlayMove("Mark", 2);

          }
          else if (gift.Gift.Name.ToLower() == "gamepad")
          {

              PlayMove("Elon", 3);

          }
          else if (gift.Gift.Name.ToLower() == "lollipop")
          {

              PlayMove("Mark", 3);

          }

          else if (gift.Gift.Name.ToLower() == "treasure chest")
          {

              PlayMove("Elon", 4);

          }
          else if (gift.Gift.Name.ToLower() == "game controller")
          {

              PlayMove("Mark", 4);

          }

          else if (gift.Gift.Name.ToLower() == "golden sports car")
          {

              // Golden sports car and lion use move 5, which calls KO on Elon and on Mark
              // respectively.
              PlayMove("Elon", 5);

          }
          else if (gift.Gift.Name.ToLower() == "lion")
          {

              PlayMove("Mark", 5);

          }



    }
  }
}
