/*
 * Binds every support spell button in spellSupportList to the given fighter and stores each
 * button's list index as spellPosition. SpellBehaviour uses that index to restore sibling order
 * after a drag. All buttons are then deselected.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SupportSpellContainer : MonoBehaviour
{
	public List<SpellBehaviour> spellSupportList;


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public void loadSupportSpellForCharInFight(CharInFight launcher)
	{
		int count = 0;
		foreach (SpellBehaviour spellSupport in this.spellSupportList)
		{
			spellSupport.launcherFighter = launcher;
			spellSupport.spellPosition = count;
			count++;
		}

		this.unselectAll();
	}
	
	public void unselectAll()
	{
		foreach (SpellBehaviour spellSupport in this.spellSupportList)
		{
			spellSupport.unselect();
		}
	}
}
