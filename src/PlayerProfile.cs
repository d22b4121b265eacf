/// <summary>
/// Plain data holder for a player's part ids, name, text fields, id and rank.
/// </summary>
public class PlayerProfile {
        public int headID;

        public short body;

        public short legId;

        public string name;

        public string info;

        public int pId;

        public int rank;

        public string info2;
    }
