// Stand-in for the game's server: the reply rows for jobs 23 to 26 (the guide's steps done; ranks; the Facebook switch and changing user; paying and ads).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        static class GuideId
        {
            public const short AddGem = 16, ChangeUserAck = 86, RushInfoAck = 92, sendPlayerFsRank = 296,
                sendUserFinishGuide = 313, UsedFacebook = 350, ShowAd = 356;

            public const short billing = 26, Login = 30, ChangeUser = 31, RushInfo = 98, finishGuide = 185,
                askFsRankInfo = 188, UpdateAD = 219, ClearAD = 226;
        }

        // When set, the main server tells the client that the platform signs in with Facebook (UsedFacebook, before the
        // server list): the server screen then shows the Facebook buttons. Off by default.
        public bool UsesFacebook = false;

        // The ranks' plain table: the other players (name, fighting strength, challenge points); the account comes among
        // them by its strength (Rows.ArmorTalent's Strength), after them with the points given here.
        static readonly string[] gRankNames = { "Alice", "Bob" };
        static readonly int[] gRankFs = { 5200, 4100 };
        static readonly int[] gRankChallenge = { 900, 600 };
        const int OwnChallenge = 0;

        // When set, the main menu's UpdateAD gets an ad (views under Resources/ad): the rating ad until the account
        // answers it (ClearAD), then the gem ad. Off by default: no ad ("").
        public bool ShowsAds = false;
        static readonly string[] gAds = { "AdFive", "AdGem" };

        // What the stand-in keeps of an account for these jobs: the last guide step done, whether the rating ad was
        // answered, and the orders already credited.
        public class GuideAccount
        {
            public int FinishGuide;
            public bool FiveAnswered;
            public readonly List<string> PaidOrders = new List<string>();
        }

        public readonly Dictionary<long, GuideAccount> GuideAccounts = new Dictionary<long, GuideAccount>();

        // For tests only: when true, billing credits a receipt (as AndroidJavaClass.PayPurchases pays a purchase). Off by
        // default: the billing stand-in answers unpaid and refuses every receipt.
        public bool PaysReceipts = false;

        private void RowsGuide()
        {
            // main server: UsedFacebook goes before the server list when the platform uses Facebook
            Func<Request, Reply[]> connected;
            Main.TryGetValue(Connected, out connected);
            Main[Connected] = r =>
            {
                List<Reply> replies = new List<Reply>(connected == null ? new Reply[0] : connected(r) ?? new Reply[0]);
                if (UsesFacebook)
                {
                    replies.Add(new Reply(GuideId.UsedFacebook));
                }
                return replies.ToArray();
            };

            // game server's login data: the guide step this account finished last, when later than the stand's setting
            Func<Request, Reply[]> login;
            Game.TryGetValue(GuideId.Login, out login);
            if (login != null)
            {
                Game[GuideId.Login] = r =>
                {
                    Reply[] replies = login(r);
                    GuideAccount a = r.Session.Account == null ? null : GuideOf(r.Session.Account);
                    for (int i = 0; replies != null && a != null && i < replies.Length; i++)
                    {
                        if (replies[i].Id == GuideId.sendUserFinishGuide && a.FinishGuide > FinishGuide)
                        {
                            replies[i] = new Reply(GuideId.sendUserFinishGuide).Int32(a.FinishGuide);
                        }
                    }
                    return replies;
                };
            }

            Game[GuideId.finishGuide] = FinishGuideRow;

            // ranks
            Game[GuideId.askFsRankInfo] = r => new[] { FsRanks(r) };
            if (!Game.ContainsKey(GuideId.RushInfo))
            {
                Game[GuideId.RushInfo] = ChallengeRanks;
            }

            // changing user: the game's own account login
            Game[GuideId.ChangeUser] = ChangeUserRow;

            // paying and ads
            Game[GuideId.billing] = Billing;
            Game[GuideId.UpdateAD] = r => new[] { new Reply(GuideId.ShowAd).String(NextAd(r)) };
            Game[GuideId.ClearAD] = ClearAd;
        }

        private GuideAccount GuideOf(Account account)
        {
            lock (GuideAccounts)
            {
                GuideAccount a;
                if (!GuideAccounts.TryGetValue(account.UserID, out a))
                {
                    a = new GuideAccount();
                    GuideAccounts[account.UserID] = a;
                }
                return a;
            }
        }

        private GuideAccount GuideOf(Request r)
        {
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            return GuideOf(account);
        }

        // finishGuide(guideID): kept for the account's next login; no answer
        private Reply[] FinishGuideRow(Request r)
        {
            int guideID = r.Int32();
            GuideAccount a = GuideOf(r);
            lock (a)
            {
                a.FinishGuide = Math.Max(a.FinishGuide, guideID);
            }
            return null;
        }

        // sendPlayerFsRank(RankInfo[] (rank, preRank, name, score), the account's rank)
        private Reply FsRanks(Request r)
        {
            GuideOf(r);
            Account account = r.Session.Account;
            int fs = Strength(account);
            List<string> names = new List<string>(gRankNames);
            List<int> scores = new List<int>(gRankFs);
            int own = scores.FindAll(x => x >= fs).Count + 1;
            names.Insert(own - 1, account.DisName);
            scores.Insert(own - 1, fs);
            Reply reply = new Reply(GuideId.sendPlayerFsRank).Int16((short)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                reply.Int32(i + 1).Int32(i + 1).String(names[i]).Int32(scores[i]);
            }
            return reply.Int32(own);
        }

        // RushInfo(RushInfo[] (id, name, point), six Int32 that Client.RushInfo takes as the account's points, its rank,
        // today's points, best points, best rank and tries, RushBonus[]): the challenge ranks
        private Reply[] ChallengeRanks(Request r)
        {
            GuideOf(r);
            Account account = r.Session.Account;
            int own = gRankNames.Length + 1;
            Reply reply = new Reply(GuideId.RushInfoAck).Int16((short)own);
            for (int i = 0; i < gRankNames.Length; i++)
            {
                reply.Int64(90001 + i).String(gRankNames[i]).Int32(gRankChallenge[i]);
            }
            reply.Int64(account.UserID).String(account.DisName).Int32(OwnChallenge);
            return new[] { reply.Int32(OwnChallenge).Int32(own).Int32(0).Int32(0).Int32(0).Int32(0).Int16(0) };
        }

        // ChangeUser(email, password) -> ChangeUserAck(0, login name, password, display name) for the account with that
        // login name and password; ChangeUserAck(1, ...) when there is none
        private Reply[] ChangeUserRow(Request r)
        {
            string email = r.String();
            string password = r.String();
            Account account = FindAccount(email);
            if (account == null || account.Password != password)
            {
                return new[] { new Reply(GuideId.ChangeUserAck).Byte(1).String("").String("").String("") };
            }
            return new[] { new Reply(GuideId.ChangeUserAck).Byte(0).String(account.Name).String(account.Password).String(account.DisName) };
        }

        // billing(platform, [order data, sign]): the platform's receipt for a gem pack. Only when a test switched
        // PaysReceipts on, a receipt with a sign, made out to this account, for a known pack and not credited before
        // gives its gems: goldGemChanged, then AddGem(gems). Anything else credits nothing and has no answer.
        // The platform stand-in (AndroidJavaClass) writes the order data as "<name>_<order>_<user id>_<pack index>".
        private Reply[] Billing(Request r)
        {
            r.String();
            short count = r.Int16();
            string[] datas = new string[count];
            for (int i = 0; i < count; i++)
            {
                datas[i] = r.String();
            }
            GuideAccount a = GuideOf(r);
            if (!PaysReceipts || count < 2 || string.IsNullOrEmpty(datas[0]) || string.IsNullOrEmpty(datas[1]))
            {
                return null;
            }
            string[] parts = datas[0].Split('_');
            long userID;
            int pack;
            if (parts.Length < 4 || !long.TryParse(parts[2], out userID) || userID != r.Session.Account.UserID
                || !int.TryParse(parts[3], out pack) || pack < 0 || pack >= gGemPackGems.Length)
            {
                return null;
            }
            lock (a)
            {
                if (a.PaidOrders.Contains(datas[0]))
                {
                    return null;
                }
                a.PaidOrders.Add(datas[0]);
            }
            int gems = gGemPackGems[pack];
            TavernShopAccount money = TavernShopOf(r);
            lock (money)
            {
                money.Gem += gems;
                return new[] { GoldGem(money), new Reply(GuideId.AddGem).Int32(gems) };
            }
        }

        private string NextAd(Request r)
        {
            if (!ShowsAds)
            {
                return "";
            }
            GuideAccount a = GuideOf(r);
            lock (a)
            {
                return a.FiveAnswered ? gAds[1] : gAds[0];
            }
        }

        // ClearAD(1 rated, 0 declined): the rating ad is answered either way; no answer
        private Reply[] ClearAd(Request r)
        {
            r.Int32();
            GuideAccount a = GuideOf(r);
            lock (a)
            {
                a.FiveAnswered = true;
            }
            return null;
        }
    }
}
