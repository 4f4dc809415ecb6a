/*
 * The kinds of reward a gambling roll can give. GamblingUtils maps each one to an item selector.
 */
public enum GamblingType
{
    POTION_LEVEL_1,
    POTION_LEVEL_2,
    POTION_LEVEL_3,
    BEER,
    SUPER_POTION,
    RESOURCE,
    WEAPON,
    ARMOR,
    ENCHANTED,
    HEROIC_ITEM
}
