/*
 * Kind of vase a room holds. NONE (0) means no vase, so a room with a vase has vase > 0; each vase
 * breaks once per dungeon and is remembered in DungeonModel.vaseDiscoveredList.
 */
public enum VaseType {
	NONE,
	ARMOR_VASE,
	MAGICAL_RES_VASE,
	STRENGTH_VASE,
	MAGIC_VASE
}
