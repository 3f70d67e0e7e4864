/*
 * Plain data with no logic: public fields filled from the server's reply and carried by the login
 * response as its Variables. A key missing from the reply leaves its field at the C# default, so a
 * flag reads false, a number 0 and the enum its zero value. Code that reads these must treat that
 * default as off or unset.
 */
using PirateKings.Assets.Scripts.Web_Service.ServerObjects;

/// <summary>
/// Feature flags and tuning values the server sends at login; names follow the server's JSON keys.
/// </summary>
public class ClientABVariables
{
    public bool share_game_enabled;
    public bool powerups_enabled;
    public PowerupStoreLocation powerup_store_location;
    public bool gifting_enabled;
    public bool fourth_shield_enabled;
    public bool offerwall_featureflag;
    public bool is_wooden_chest_enabled_v277;
    public bool bet_wheels_featureflag;
    public bool is_bs_enabled;
    public int min_bs_island_level;
    public int bomb_cap;
    public bool ww_enabled;
    public int ww_min_island_level;
    public int missions_min_island_level;
    public int collections_min_island_level;
    public bool send_jdp_every_spin_end;
    public bool fast_spin_enabled;
    public int fastspin_min_amount;
    public int fastspin_min_spin_time_ms;
    public bool auto_spin_enabled;
    public bool autospin_zero_spin_continue;
    public int autospin_pre_ignition_time_ms;
    public int autospin_ignition_time_ms;
    public int autospin_full_ignition_time_ms;
    public int autospin_min_island;
    public bool autospin_show_tutorial_popup;
    public int fb_connect_spin_bonus;
    public long fb_connect_cash_bonus;
    public long fb_connect_rank_point_bonus;
}
