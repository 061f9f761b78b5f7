// The stand-in game server: the rules of one four-seat game room, kept apart from the networking so that
// tests can drive it directly. Seats are 1 to 4; seats 1 and 3 are team 1, seats 2 and 4 team 2. A card
// is an int 0..51 with suit Suits[c / 13] and rank c % 13 + 2 (14 is the ace). Every output message goes
// to all four seats.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public readonly record struct Msg(string Cmd, JsonObject Params);

    public sealed class Table
    {
        public static readonly string[] Suits = { "Clubs", "Diamonds", "Hearts", "Spades" };
        public enum Phase { Waiting, Choosing, Distributing, Playing, AwaitCards, AwaitTrick, Ended }

        private readonly Random rng;
        private readonly HashSet<int> pending = new HashSet<int> { 1, 2, 3, 4 };  // seats still to send ready / a confirmation
        private readonly List<int> trick = new List<int>(), trickSeats = new List<int>();
        private readonly HashSet<int> played = new HashSet<int>();
        private int pileTricks, previousWinner, collector;  // tricks in the uncollected pile, last trick's winner, last collector

        /// <summary>Player names by seat (index 1..4, null for an empty seat).</summary>
        public readonly string[] Names = new string[5];
        public Phase State { get; private set; } = Phase.Waiting;
        public int[] Deck { get; private set; }
        public string Trump { get; private set; }
        /// <summary>The trump chooser of the current (or, after a hand, the next) deal.</summary>
        public int Chooser { get; private set; } = 1;
        /// <summary>The seat to play, 0 while waiting for confirmations.</summary>
        public int Turn { get; private set; }
        /// <summary>Tricks collected this hand by seat (index 1..4).</summary>
        public readonly int[] Tricks = new int[5];
        public int Score1 { get; private set; }
        public int Score2 { get; private set; }

        public Table(Random rng = null) { this.rng = rng ?? new Random(); }

        public static string SuitOf(int card) { return Suits[card / 13]; }
        public static int RankOf(int card) { return card % 13 + 2; }

        /// <summary>Index of the winning card: a trump beats the led suit, then the higher rank; other suits never win.</summary>
        public static int TrickWinner(IList<int> cards, string trump)
        {
            string led = SuitOf(cards[0]);
            int best = 0;
            for (int i = 1; i < cards.Count; i++)
            {
                string s = SuitOf(cards[i]), b = SuitOf(cards[best]);
                bool higher = RankOf(cards[i]) > RankOf(cards[best]);
                if ((s == trump && (b != trump || higher)) || (s == led && b == led && higher)) best = i;
            }
            return best;
        }

        /// <summary>One extension command from a seat; returns what to send to all seats.</summary>
        public List<Msg> Handle(int seat, string cmd, JsonObject p)
        {
            var o = new List<Msg>();
            if (seat < 1 || seat > 4) return o;
            switch (cmd)
            {
                case "ready":
                    if ((State == Phase.Waiting || State == Phase.Ended) && pending.Remove(seat) && pending.Count == 0
                        && Names.Skip(1).All(n => n != null)) Deal(o);
                    break;
                case "dealAgain":
                    if (State == Phase.Choosing && seat == Chooser) Deal(o);
                    break;
                case "selectRung":
                    string suit = (string)p?["suit"];
                    if (State != Phase.Choosing || seat != Chooser || !Suits.Contains(suit)) break;
                    Trump = suit;
                    Await(Phase.Distributing, 1, 2, 3, 4);
                    o.Add(M("rung", "suit", suit, "seat", seat));
                    break;
                case "distributionConfirmation":
                    if (Heard(Phase.Distributing, seat)) GiveTurn(o, Chooser);
                    break;
                case "move":
                    Move(o, seat, (string)p?["suit"], p?["rank"] == null ? 0 : (int)p["rank"]);
                    break;
                case "cardConfirmation":
                    if (Heard(Phase.AwaitCards, seat)) AfterCard(o);
                    break;
                case "trickConfirmation":
                    if (Heard(Phase.AwaitTrick, seat)) GiveTurn(o, collector);
                    break;
            }
            return o;
        }

        /// <summary>A seat left: the hand is void and the room starts afresh (scores 0, seat 1 chooses).</summary>
        public void Leave(int seat)
        {
            if (seat >= 1 && seat <= 4) Names[seat] = null;
            Score1 = Score2 = 0;
            Chooser = 1;
            Turn = 0;
            Await(Phase.Waiting, 1, 2, 3, 4);
        }

        private void Deal(List<Msg> o)
        {
            Deck = Enumerable.Range(0, 52).ToArray();
            for (int i = 51; i > 0; i--) { int j = rng.Next(i + 1); (Deck[i], Deck[j]) = (Deck[j], Deck[i]); }
            Trump = null;
            Turn = 0;
            trick.Clear(); trickSeats.Clear(); played.Clear();
            pileTricks = previousWinner = 0;
            Array.Clear(Tricks);
            Await(Phase.Choosing);
            var p = new JsonObject { ["deck"] = Ints(Deck), ["chooser"] = Chooser, ["names"] = new JsonArray(Names.Skip(1).Select(n => (JsonNode)(n ?? "")).ToArray()) };
            o.Add(new Msg("deal", p));
        }

        private void Move(List<Msg> o, int seat, string suit, int rank)
        {
            int s = Array.IndexOf(Suits, suit);
            if (State != Phase.Playing || seat != Turn || s < 0 || rank < 2 || rank > 14) return;
            int card = s * 13 + rank - 2;
            if (!played.Add(card)) return;
            trick.Add(card);
            trickSeats.Add(seat);
            Await(Phase.AwaitCards, Enumerable.Range(1, 4).Where(x => x != seat).ToArray());
            o.Add(M("move", "seat", seat, "suit", suit, "rank", rank));
        }

        // Every other seat has seen the card: next seat's turn, or the trick's result.
        private void AfterCard(List<Msg> o)
        {
            if (trick.Count < 4) { GiveTurn(o, trickSeats[trickSeats.Count - 1] % 4 + 1); return; }
            int best = TrickWinner(trick, Trump), w = trickSeats[best];
            bool ace = RankOf(trick[best]) == 14;
            trick.Clear(); trickSeats.Clear();
            pileTricks++;
            if (played.Count == 52)
            {
                Collect(o, w);
                EndHand(o);
            }
            else if (w == previousWinner && played.Count > 8 && !ace)
            {
                // Two tricks running from the third on, the last not won by an ace: the pile goes to the
                // winner; play resumes once every seat has confirmed the collection.
                Collect(o, w);
                previousWinner = 0;
                collector = w;
                Await(Phase.AwaitTrick, 1, 2, 3, 4);
            }
            else
            {
                previousWinner = w;
                o.Add(M("crown", "seat", w));
                GiveTurn(o, w);
            }
        }

        private void Collect(List<Msg> o, int seat)
        {
            Tricks[seat] += pileTricks;
            pileTricks = 0;
            o.Add(M("collect", "seat", seat, "tricks", Ints(Tricks.Skip(1))));
        }

        // As the offline GameManager: the team with more tricks scores (a tie counts for team 2), and the
        // chooser stays when its team won, otherwise the next seat chooses.
        private void EndHand(List<Msg> o)
        {
            int winner = Tricks[1] + Tricks[3] > Tricks[2] + Tricks[4] ? 1 : 2;
            if (winner == 1) Score1++; else Score2++;
            if (Chooser % 2 != winner % 2) Chooser = Chooser % 4 + 1;
            Turn = 0;
            Await(Phase.Ended, 1, 2, 3, 4);
            o.Add(M("score", "winner", winner, "team1", Score1, "team2", Score2, "tricks", Ints(Tricks.Skip(1)), "chooser", Chooser));
        }

        private void GiveTurn(List<Msg> o, int seat)
        {
            Turn = seat;
            State = Phase.Playing;
            o.Add(M("turn", "seat", seat));
        }

        private void Await(Phase phase, params int[] seats)
        {
            State = phase;
            pending.Clear();
            pending.UnionWith(seats);
        }

        private bool Heard(Phase phase, int seat) { return State == phase && pending.Remove(seat) && pending.Count == 0; }

        private static JsonArray Ints(IEnumerable<int> v) { return new JsonArray(v.Select(x => (JsonNode)x).ToArray()); }

        private static Msg M(string cmd, params object[] kv)
        {
            var p = new JsonObject();
            for (int i = 0; i < kv.Length; i += 2)
                p[(string)kv[i]] = kv[i + 1] switch { int n => n, string s => s, JsonNode j => j, _ => null };
            return new Msg(cmd, p);
        }
    }
}
