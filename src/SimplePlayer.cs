/// <summary>
/// A player as the server sends it (leaderboards, friends, attack targets). Two entries are the
/// same player when their secret keys match, or, where either lacks a key, their public ids.
/// Sorted, the player with the most rank points comes first.
/// </summary>
public class SimplePlayer : System.IComparable<SimplePlayer>
{
    public enum SimplePlayerType
    {
        Random,
        Friend,
        Revenge
    }

    public string SecretKey;
    public string PublicId;
    public string Name;
    public long FBID;
    public long RankPoints;
    public string PirateAvatar;
    public int PirateAvatarVer;
    public SimplePlayerType PlayerType;

    public override bool Equals(object obj)
    {
        var other = obj as SimplePlayer;
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (!string.IsNullOrEmpty(SecretKey) && !string.IsNullOrEmpty(other.SecretKey))
        {
            return SecretKey == other.SecretKey;
        }

        return !string.IsNullOrEmpty(PublicId) && PublicId == other.PublicId;
    }

    public int CompareTo(SimplePlayer other)
    {
        return other == null ? -1 : other.RankPoints.CompareTo(RankPoints);
    }

    public override int GetHashCode()
    {
        // Equality may rest on either id, so no id can feed the hash.
        return 0;
    }
}
