// Stand-in for the TikTok LIVE client library and its Unity manager: not the real service, which
// can't be reached from here and which no package registry serves. It holds only the types and
// members that the game's Manager uses. The stream is what a person types: Receive takes one line,
// `gift <gift name>`, `like <nickname>`, `comment <nickname>`, `follow <nickname>` or
// `share <nickname>`, and raises that event from Instance; any other line does nothing.
using System;
using TikTokLiveSharp.Client;
using TikTokLiveSharp.Events;
using TikTokLiveSharp.Events.Objects;

namespace TikTokLiveSharp.Client
{
    public class TikTokLiveClient
    {
    }
}

namespace TikTokLiveSharp.Events.Objects
{
    public class User
    {
        public string NickName;
    }

    public class Gift
    {
        public string Name;
        public int DiamondCost;
    }

    public class TikTokGift
    {
        public Gift Gift;
    }
}

namespace TikTokLiveSharp.Events
{
    public class Chat
    {
        public User Sender;
    }

    public class Like
    {
        public User Sender;
    }

    public class Follow
    {
        public User User;
    }

    public class Share
    {
        public User User;
    }
}

namespace TikTokLiveUnity
{
    public class TikTokLiveManager
    {
        public static TikTokLiveManager Instance = new TikTokLiveManager();
        readonly TikTokLiveClient client = new TikTokLiveClient();

        public event Action<TikTokLiveClient, TikTokGift> OnGift;
        public event Action<TikTokLiveClient, Chat> OnChatMessage;
        public event Action<TikTokLiveClient, Follow> OnFollow;
        public event Action<TikTokLiveClient, Share> OnShare;
        public event Action<TikTokLiveClient, Like> OnLike;

        public void Receive(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            if (words.Length < 2) return;
            User user = new User { NickName = words[1].Trim() };
            switch (words[0].ToLower())
            {
                case "gift": OnGift?.Invoke(client, new TikTokGift { Gift = new Gift { Name = user.NickName } }); break;
                case "like": OnLike?.Invoke(client, new Like { Sender = user }); break;
                case "comment": OnChatMessage?.Invoke(client, new Chat { Sender = user }); break;
                case "follow": OnFollow?.Invoke(client, new Follow { User = user }); break;
                case "share": OnShare?.Invoke(client, new Share { User = user }); break;
            }
        }
    }
}
