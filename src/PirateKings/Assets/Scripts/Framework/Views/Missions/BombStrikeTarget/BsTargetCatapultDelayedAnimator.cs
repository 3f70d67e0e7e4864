/*
 * On start, gives the catapult animator three random float parameters, one each for loading,
 * charging and firing, so each instance gets its own values instead of the controller defaults.
 * Each value is drawn from its own inspector range, which is limited to 0.01 to 1.
 */
using PirateKings.Assets.Scripts.Extensions;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget
{
    public class BsTargetCatapultDelayedAnimator : MonoBehaviour
    {
        private const string LOADING_DELAY_PARAMETER_NAME = "LoadingDelaySpeed";
        private const string CHARGE_DELAY_PARAMETER_NAME = "ChargingDelaySpeed";
        private const string FIRE_DELAY_PARAMETER_NAME = "FireDelaySpeed";

        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _loadingDelayFrom;
        
        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _loadingDelayTo;
        
        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _chargeDelayFrom;
        
        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _chargeDelayTo;
        
        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _fireDelayFrom;
        
        [Range(0.01f, 1)] 
        [SerializeField] 
        private float _fireDelayTo;
        
        [SerializeField]
        private Animator _catapultAnimator;

        private void Start()
        {
            // If the animator is missing, inactive in the hierarchy or not yet initialized,
            // nothing is set and the controller's own parameter defaults stay in effect.
            var animatorObjectIsInitialized =
                _catapultAnimator != null && _catapultAnimator.gameObject.activeInHierarchy &&
                _catapultAnimator.isInitialized;

            if (animatorObjectIsInitialized)
            {
                // Unity's float Random.Range includes both ends, so bounds of 0.2 and 0.6 can give
                // any value from 0.2 to 0.6.
                var loadingDelayValue = Random.Range(_loadingDelayFrom, _loadingDelayTo);
                var chargeDelayValue = Random.Range(_chargeDelayFrom, _chargeDelayTo);
                var fireDelayValue = Random.Range(_fireDelayFrom, _fireDelayTo);
                
                _catapultAnimator.TrySetFloat(LOADING_DELAY_PARAMETER_NAME, loadingDelayValue);
                _catapultAnimator.TrySetFloat(CHARGE_DELAY_PARAMETER_NAME, chargeDelayValue);
                _catapultAnimator.TrySetFloat(FIRE_DELAY_PARAMETER_NAME, fireDelayValue);
            }
        }
    }
}
