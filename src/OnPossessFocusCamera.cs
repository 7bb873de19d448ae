/*
 * Handles this object's possess event with an empty body.
 */
using UnityEngine.EventSystems;

public class OnPossessFocusCamera :
	UnityEngine.MonoBehaviour
,	Event.ILocalAction<PossessEvent>
{
	public void OnEvent(PossessEvent arg)
	{
		
	}
}
