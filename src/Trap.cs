/*
 * A kind of trap. Traps are few and fixed, so they live in trapList, where a trap's position is the
 * trapId rooms name. A trap hits each warrior for its damage times the room's trap level.
 */
using System.Collections.Generic;

public class Trap {
	public static List<Trap> trapList = new List<Trap> {
		new Trap(0, "TRAP_SPIKES", 10)
	};

	public int trapId;
	public string name;
	public int damage;

	public Trap(int trapId, string name, int damage) {
		this.trapId = trapId;
		this.name = name;
		this.damage = damage;
	}

	public int getDamage(int trapLevel) {
		return damage * trapLevel;
	}

	public string getSpritePath() {
		return "sprites/mapping/icons/trap_" + trapId;
	}
}
