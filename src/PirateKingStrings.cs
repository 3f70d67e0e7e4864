/// <summary>
/// The game's fixed English texts; a Format text takes its values through string.Format.
/// </summary>
public static class PirateKingStrings
{
    public const string TopPirates = "Top Pirates";
    public const string TopFriends = "Top Friends";
    public const string Global = "Global";
    public const string Friends = "Friends";

    public static class SimpleWords
    {
        public const string Damaged = "Damaged";
        public const string Destroyed = "Destroyed";
        public const string AttackedLowerCase = "attacked";
        public const string RevengedLowerCase = "revenged";
        public const string NewUpperCase = "NEW";
    }

    public static class ActionPopup
    {
        /// <summary>
        /// Both values are placed before "you". A name as {0} and SimpleWords.AttackedLowerCase as
        /// {1} give "&lt;name&gt; attacked you, but your shield blocked the attack!".
        /// </summary>
        public const string AttackButShieldFormat = "{0} {1} you, but your shield blocked the attack!";
        /// <summary>
        /// Takes four values in order: the two words before "you", then the word after "and", then
        /// the word after "your".
        /// </summary>
        public const string JustActionedYouFormat = "{0} {1} you and {2} your {3}!";
        /// <summary>
        /// {0} opens the sentence and {1} closes it, after "got away with".
        /// </summary>
        public const string SomeoneFoundFormat = "{0} caught you stealing! You got away with {1}";
        /// <summary>
        /// The word order differs from JustStoleFromYouFormat: here the thing taken is {0}, there
        /// it is {1}.
        /// </summary>
        public const string YouStoleFromFormat = "You stole {0} from {1}!";
        public const string JustStoleFromYouFormat = "{0} just stole {1} from you!";
        /// <summary>
        /// {0} is placed before "islands", so a count of 5 gives "5 islands are coming soon!".
        /// </summary>
        public const string NewIslandsComingSoonFormat = "{0} islands are coming soon!";
        public const string CanKeepPlayingIsland = "You can keep playing on this island meanwhile.";
    }

    public static class IslandItems
    {
        public const string Ship = "ship";
        public const string Animals = "animals";
    }

    public static class ChangeName
    {
        /// <summary>
        /// Holds only the message; this class checks no name length.
        /// </summary>
        public const string NameRules = "A name needs at least 3 characters.";
        public const string NameAlreadyExists = "This name is already taken.";
        public const string SwearFilter = "Please choose a nicer name.";
        public const string ProblemWithUpdatingName = "Your name could not be updated. Please try again.";
    }

    public static class FacebookConnect
    {
        /// <summary>
        /// Each text takes one value, placed before the reward word; 5 gives "Get 5 spins".
        /// </summary>
        public const string GetSpinsFormat = "Get {0} spins";
        public const string GetStarsFormat = "Get {0} stars";
        public const string GetCashFormat = "Get {0} cash";
    }

    public static class AutoSpin
    {
        /// <summary>
        /// {0} is the island number in the unlock text; 4 gives "Reach island 4 to unlock auto
        /// spin!".
        /// </summary>
        public const string UnlockFormat = "Reach island {0} to unlock auto spin!";
    }

    public static class SimpleTextPopup
    {
        public const string PurchaseFailure = "The purchase could not be completed.";
    }
}
