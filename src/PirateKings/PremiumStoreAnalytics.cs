namespace PirateKings
{
    /// <summary>
    /// The premium store's analytics names.
    /// </summary>
    public static class PremiumStoreAnalytics
    {
        /// <summary>
        /// The button the player opened the store with.
        /// </summary>
        public enum OpenStoreButton
        {
            None,
            CashBar,
            PromoIcon,
            PromoPopup,
            PromotionalNavButton
        }
    }
}
