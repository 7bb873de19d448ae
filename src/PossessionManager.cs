/*
 * Tracks the single possessed GameObject and announces each change.
 */
using UnityEngine;

public class PossessionManager : Singleton<PossessionManager>
{

    public GameObject _possessed;
    public GameObject possessed
    {
        get { return _possessed; }
        set
        {
            // The same value sends no events. Otherwise the old object gets DepossessEvent before
            // the new one gets PossessEvent, each also sent globally; the field changes last, so
            // handlers still read the old object.
            if (_possessed == value) return;
            if (_possessed) Event.Of<DepossessEvent>.ExecuteAll(_possessed, new DepossessEvent
            {
                depossessed = _possessed,
                newPossessed = value
            });
            if (value) Event.Of<PossessEvent>.ExecuteAll(value, new PossessEvent
            {
                possessed = value,
                oldPossessed = _possessed
            });
            _possessed = value;
        }
    }

}
