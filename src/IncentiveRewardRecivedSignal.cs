/*
 * Declares a StrangeIoC signal whose dispatch hands every listener one VideoBonusClaimResponse.
 */
using strange.extensions.signal.impl;

public class IncentiveRewardRecivedSignal : Signal<VideoBonusClaimResponse>
{

}
