/// <summary>
/// Gives every sprite a fixed integer identifier as a public constant. Values run from 0 to 981 in
/// declaration order, each one greater than the line before it, with no gaps or repeats. They are
/// grouped by prefix: system, player and NPC frames, bullets, items, enemies, map objects, effects,
/// window pieces, screen texts, icons and digit glyphs. Invalid sits below that range and Num one
/// past its end, so any value v from this list satisfies 0 &lt;= v &lt; Num. These are C# const
/// fields, so their values are compiled into every caller. Renumbering therefore only takes effect
/// in callers after they are rebuilt.
/// </summary>
public class SpriteDataID {

	/// <summary>
	/// Negative, so it can never equal a real identifier, all of which lie in 0..981. A range test
	/// such as id &gt;= 0 &amp;&amp; id &lt; Num rejects it, and so would rejecting any value below
	/// zero. Code that maps an identifier to a slot of a Num-sized table has to turn this value
	/// away before indexing, because -1 is not a valid array index.
	/// </summary>
	public const int Invalid = -1;
	/// <summary>
	/// Starts the sequence at 0. The seven System_ entries take 0 through 6 and are followed by the
	/// single Event_001 at 7 and COMMON_SHADOW at 8. Because the first real identifier is 0, a
	/// zero-initialised int field equals System_White, not Invalid.
	/// </summary>
	public const int System_White = 0;
	public const int System_White_Interface = 1;
	public const int System_Pause = 2;
	public const int System_NowLoading_Text = 3;
	public const int System_NowLoading_Ball = 4;
	public const int System_NowLoading_BallShadow = 5;
	public const int System_SaveIcon = 6;
	public const int Event_001 = 7;
	public const int COMMON_SHADOW = 8;
	/// <summary>
	/// The first twelve PLAYER_EMIL_ entries form four groups of three, each group ordered WAIT_1,
	/// WALK_1, WALK_2, and the groups run D, U, L, R. Group bases step by 3: D at 9, U at 12, L at
	/// 15, R at 18. The walk frames sit at base + 1 and base + 2, so PLAYER_EMIL_L_WALK_2 is 15 + 2
	/// = 17.
	/// </summary>
	public const int PLAYER_EMIL_D_WAIT_1 = 9;
	public const int PLAYER_EMIL_D_WALK_1 = 10;
	public const int PLAYER_EMIL_D_WALK_2 = 11;
	public const int PLAYER_EMIL_U_WAIT_1 = 12;
	public const int PLAYER_EMIL_U_WALK_1 = 13;
	public const int PLAYER_EMIL_U_WALK_2 = 14;
	public const int PLAYER_EMIL_L_WAIT_1 = 15;
	public const int PLAYER_EMIL_L_WALK_1 = 16;
	public const int PLAYER_EMIL_L_WALK_2 = 17;
	public const int PLAYER_EMIL_R_WAIT_1 = 18;
	public const int PLAYER_EMIL_R_WALK_1 = 19;
	public const int PLAYER_EMIL_R_WALK_2 = 20;
	/// <summary>
	/// These two extra frames exist only under the D prefix and have no U, L or R counterparts.
	/// They follow the R group, taking 21 and 22, which pushes the NPC block to start at 23.
	/// </summary>
	public const int PLAYER_EMIL_D_SURPRISE_1 = 21;
	public const int PLAYER_EMIL_D_FINISH_PAUSE_1 = 22;
	/// <summary>
	/// The NPC_FIZZ_ block repeats the player's twelve-entry layout exactly: D, U, L, R groups of
	/// WAIT_1, WALK_1, WALK_2. Each NPC value is therefore the matching player value plus 14. For
	/// example, PLAYER_EMIL_L_WALK_1 is 16, and 16 + 14 = 30, which is NPC_FIZZ_L_WALK_1. The
	/// offset applies only to those twelve; the two extra player frames have no NPC match.
	/// </summary>
	public const int NPC_FIZZ_D_WAIT_1 = 23;
	public const int NPC_FIZZ_D_WALK_1 = 24;
	public const int NPC_FIZZ_D_WALK_2 = 25;
	public const int NPC_FIZZ_U_WAIT_1 = 26;
	public const int NPC_FIZZ_U_WALK_1 = 27;
	public const int NPC_FIZZ_U_WALK_2 = 28;
	public const int NPC_FIZZ_L_WAIT_1 = 29;
	public const int NPC_FIZZ_L_WALK_1 = 30;
	public const int NPC_FIZZ_L_WALK_2 = 31;
	public const int NPC_FIZZ_R_WAIT_1 = 32;
	public const int NPC_FIZZ_R_WALK_1 = 33;
	public const int NPC_FIZZ_R_WALK_2 = 34;
	/// <summary>
	/// The bullet identifiers span 35 to 69. These first five single-frame entries take 35 to 39,
	/// one value each, with no further frames.
	/// </summary>
	public const int BULLET_FIRE_BALL_1_01 = 35;
	public const int BULLET_FLAME_LANCE_1_01 = 36;
	public const int BULLET_EXPLODE_1_01 = 37;
	public const int BULLET_ICE_NEEDLE_1_01 = 38;
	public const int BULLET_THUNDER_BOLT_1_01 = 39;
	/// <summary>
	/// Four lettered slime shots A to D come first, followed by BOSS_SP, taking 40 to 44 in that
	/// order. The same A, B, C, D, BOSS_SP order is used by the three-frame STAGNENT block that
	/// follows.
	/// </summary>
	public const int BULLET_SLIME_SHOT_A_01 = 40;
	public const int BULLET_SLIME_SHOT_B_01 = 41;
	public const int BULLET_SLIME_SHOT_C_01 = 42;
	public const int BULLET_SLIME_SHOT_D_01 = 43;
	public const int BULLET_SLIME_SHOT_BOSS_SP_01 = 44;
	/// <summary>
	/// Five variants of three frames each fill 45 to 59. Variant bases step by 3: A at 45, B at 48,
	/// C at 51, D at 54, BOSS_SP at 57. Frame n sits at base + n - 1, so BULLET_SLIME_STAGNENT_C_03
	/// is 51 + 2 = 53.
	/// </summary>
	public const int BULLET_SLIME_STAGNENT_A_01 = 45;
	public const int BULLET_SLIME_STAGNENT_A_02 = 46;
	public const int BULLET_SLIME_STAGNENT_A_03 = 47;
	public const int BULLET_SLIME_STAGNENT_B_01 = 48;
	public const int BULLET_SLIME_STAGNENT_B_02 = 49;
	public const int BULLET_SLIME_STAGNENT_B_03 = 50;
	public const int BULLET_SLIME_STAGNENT_C_01 = 51;
	public const int BULLET_SLIME_STAGNENT_C_02 = 52;
	public const int BULLET_SLIME_STAGNENT_C_03 = 53;
	public const int BULLET_SLIME_STAGNENT_D_01 = 54;
	public const int BULLET_SLIME_STAGNENT_D_02 = 55;
	public const int BULLET_SLIME_STAGNENT_D_03 = 56;
	public const int BULLET_SLIME_STAGNENT_BOSS_SP_01 = 57;
	public const int BULLET_SLIME_STAGNENT_BOSS_SP_02 = 58;
	public const int BULLET_SLIME_STAGNENT_BOSS_SP_03 = 59;
	/// <summary>
	/// Five rock entries come first: L, then S_A to S_D, taking 60 to 64. The FIRE versions repeat
	/// them in the same order at 65 to 69, so each FIRE value equals the plain one plus 5. For
	/// example, BULLET_GOLEM_ROCK_S_C_01 is 63 and BULLET_GOLEM_ROCK_FIRE_S_C_01 is 68.
	/// </summary>
	public const int BULLET_GOLEM_ROCK_L_01 = 60;
	public const int BULLET_GOLEM_ROCK_S_A_01 = 61;
	public const int BULLET_GOLEM_ROCK_S_B_01 = 62;
	public const int BULLET_GOLEM_ROCK_S_C_01 = 63;
	public const int BULLET_GOLEM_ROCK_S_D_01 = 64;
	public const int BULLET_GOLEM_ROCK_FIRE_L_01 = 65;
	public const int BULLET_GOLEM_ROCK_FIRE_S_A_01 = 66;
	public const int BULLET_GOLEM_ROCK_FIRE_S_B_01 = 67;
	public const int BULLET_GOLEM_ROCK_FIRE_S_C_01 = 68;
	public const int BULLET_GOLEM_ROCK_FIRE_S_D_01 = 69;
	/// <summary>
	/// GLOBE has sixteen entries at 70 to 85, so GLOBE_nn equals 69 + nn, for example 69 + 12 = 81.
	/// Every ITEM_ entry from 70 through 125 has an ItemIcon_ entry in the same position exactly
	/// 732 higher. For example, ITEM_GLOBE_01_01 is 70 and ItemIcon_Globe_01 is 802.
	/// </summary>
	public const int ITEM_GLOBE_01_01 = 70;
	public const int ITEM_GLOBE_02_01 = 71;
	public const int ITEM_GLOBE_03_01 = 72;
	public const int ITEM_GLOBE_04_01 = 73;
	public const int ITEM_GLOBE_05_01 = 74;
	public const int ITEM_GLOBE_06_01 = 75;
	public const int ITEM_GLOBE_07_01 = 76;
	public const int ITEM_GLOBE_08_01 = 77;
	public const int ITEM_GLOBE_09_01 = 78;
	public const int ITEM_GLOBE_10_01 = 79;
	public const int ITEM_GLOBE_11_01 = 80;
	public const int ITEM_GLOBE_12_01 = 81;
	public const int ITEM_GLOBE_13_01 = 82;
	public const int ITEM_GLOBE_14_01 = 83;
	public const int ITEM_GLOBE_15_01 = 84;
	public const int ITEM_GLOBE_16_01 = 85;
	/// <summary>
	/// BRACELET also has sixteen entries, at 86 to 101, so BRACELET_nn equals 85 + nn. Each value
	/// is the GLOBE value with the same number plus 16. For example, 70 + 16 = 86 for the two _01
	/// entries.
	/// </summary>
	public const int ITEM_BRACELET_01_01 = 86;
	public const int ITEM_BRACELET_02_01 = 87;
	public const int ITEM_BRACELET_03_01 = 88;
	public const int ITEM_BRACELET_04_01 = 89;
	public const int ITEM_BRACELET_05_01 = 90;
	public const int ITEM_BRACELET_06_01 = 91;
	public const int ITEM_BRACELET_07_01 = 92;
	public const int ITEM_BRACELET_08_01 = 93;
	public const int ITEM_BRACELET_09_01 = 94;
	public const int ITEM_BRACELET_10_01 = 95;
	public const int ITEM_BRACELET_11_01 = 96;
	public const int ITEM_BRACELET_12_01 = 97;
	public const int ITEM_BRACELET_13_01 = 98;
	public const int ITEM_BRACELET_14_01 = 99;
	public const int ITEM_BRACELET_15_01 = 100;
	public const int ITEM_BRACELET_16_01 = 101;
	/// <summary>
	/// STONE has eighteen entries rather than sixteen, at 102 to 119, so STONE_nn equals 101 + nn.
	/// Any loop that covers GLOBE or BRACELET by sixteen steps would fall two entries short here.
	/// </summary>
	public const int ITEM_STONE_01_01 = 102;
	public const int ITEM_STONE_02_01 = 103;
	public const int ITEM_STONE_03_01 = 104;
	public const int ITEM_STONE_04_01 = 105;
	public const int ITEM_STONE_05_01 = 106;
	public const int ITEM_STONE_06_01 = 107;
	public const int ITEM_STONE_07_01 = 108;
	public const int ITEM_STONE_08_01 = 109;
	public const int ITEM_STONE_09_01 = 110;
	public const int ITEM_STONE_10_01 = 111;
	public const int ITEM_STONE_11_01 = 112;
	public const int ITEM_STONE_12_01 = 113;
	public const int ITEM_STONE_13_01 = 114;
	public const int ITEM_STONE_14_01 = 115;
	public const int ITEM_STONE_15_01 = 116;
	public const int ITEM_STONE_16_01 = 117;
	public const int ITEM_STONE_17_01 = 118;
	public const int ITEM_STONE_18_01 = 119;
	/// <summary>
	/// Six consumables take 120 to 125, one frame each. Their icons follow the same positional
	/// order at 852 to 857, still 732 higher, so the first entry maps to 852 and the last to 857.
	/// </summary>
	public const int ITEM_EXPEND_HERB_01 = 120;
	public const int ITEM_EXPEND_POSION_01 = 121;
	public const int ITEM_EXPEND_EHTER_01 = 122;
	public const int ITEM_EXPEND_CARROT_01 = 123;
	public const int ITEM_EXPEND_PANACEA_01 = 124;
	public const int ITEM_EXPEND_ELIXIR_01 = 125;
	/// <summary>
	/// Six denominations of four frames each fill 126 to 149. Bases step by 4: 1G at 126, 5G at
	/// 130, 10G at 134, 25G at 138, 50G at 142, 100G at 146. Frame n sits at base + n - 1, so
	/// ITEM_COIN_25G_03 is 138 + 2 = 140.
	/// </summary>
	public const int ITEM_COIN_1G_01 = 126;
	public const int ITEM_COIN_1G_02 = 127;
	public const int ITEM_COIN_1G_03 = 128;
	public const int ITEM_COIN_1G_04 = 129;
	public const int ITEM_COIN_5G_01 = 130;
	public const int ITEM_COIN_5G_02 = 131;
	public const int ITEM_COIN_5G_03 = 132;
	public const int ITEM_COIN_5G_04 = 133;
	public const int ITEM_COIN_10G_01 = 134;
	public const int ITEM_COIN_10G_02 = 135;
	public const int ITEM_COIN_10G_03 = 136;
	public const int ITEM_COIN_10G_04 = 137;
	public const int ITEM_COIN_25G_01 = 138;
	public const int ITEM_COIN_25G_02 = 139;
	public const int ITEM_COIN_25G_03 = 140;
	public const int ITEM_COIN_25G_04 = 141;
	public const int ITEM_COIN_50G_01 = 142;
	public const int ITEM_COIN_50G_02 = 143;
	public const int ITEM_COIN_50G_03 = 144;
	public const int ITEM_COIN_50G_04 = 145;
	public const int ITEM_COIN_100G_01 = 146;
	public const int ITEM_COIN_100G_02 = 147;
	public const int ITEM_COIN_100G_03 = 148;
	public const int ITEM_COIN_100G_04 = 149;
	/// <summary>
	/// Three sizes of four frames each fill 150 to 161, with bases S at 150, M at 154 and L at 158.
	/// Frame n sits at base + n - 1, so ITEM_MANA_M_04 is 157.
	/// </summary>
	public const int ITEM_MANA_S_01 = 150;
	public const int ITEM_MANA_S_02 = 151;
	public const int ITEM_MANA_S_03 = 152;
	public const int ITEM_MANA_S_04 = 153;
	public const int ITEM_MANA_M_01 = 154;
	public const int ITEM_MANA_M_02 = 155;
	public const int ITEM_MANA_M_03 = 156;
	public const int ITEM_MANA_M_04 = 157;
	public const int ITEM_MANA_L_01 = 158;
	public const int ITEM_MANA_L_02 = 159;
	public const int ITEM_MANA_L_03 = 160;
	public const int ITEM_MANA_L_04 = 161;
	/// <summary>
	/// The slime variants 01 to 04 and BOSS_SP each take twelve values: four groups ordered D, U,
	/// L, R, each of WAIT_1 to WAIT_3. Variant base is 162 + 12k for k = 0 to 4, so BOSS_SP starts
	/// at 210. Within a variant, group g (0 to 3) and frame f sit at base + 3g + f - 1. For
	/// example, ENEMY_SLIME_03_L_WAIT_2 is 186 + 6 + 1 = 193.
	/// </summary>
	public const int ENEMY_SLIME_01_D_WAIT_1 = 162;
	public const int ENEMY_SLIME_01_D_WAIT_2 = 163;
	public const int ENEMY_SLIME_01_D_WAIT_3 = 164;
	public const int ENEMY_SLIME_01_U_WAIT_1 = 165;
	public const int ENEMY_SLIME_01_U_WAIT_2 = 166;
	public const int ENEMY_SLIME_01_U_WAIT_3 = 167;
	public const int ENEMY_SLIME_01_L_WAIT_1 = 168;
	public const int ENEMY_SLIME_01_L_WAIT_2 = 169;
	public const int ENEMY_SLIME_01_L_WAIT_3 = 170;
	public const int ENEMY_SLIME_01_R_WAIT_1 = 171;
	public const int ENEMY_SLIME_01_R_WAIT_2 = 172;
	public const int ENEMY_SLIME_01_R_WAIT_3 = 173;
	public const int ENEMY_SLIME_02_D_WAIT_1 = 174;
	public const int ENEMY_SLIME_02_D_WAIT_2 = 175;
	public const int ENEMY_SLIME_02_D_WAIT_3 = 176;
	public const int ENEMY_SLIME_02_U_WAIT_1 = 177;
	public const int ENEMY_SLIME_02_U_WAIT_2 = 178;
	public const int ENEMY_SLIME_02_U_WAIT_3 = 179;
	public const int ENEMY_SLIME_02_L_WAIT_1 = 180;
	public const int ENEMY_SLIME_02_L_WAIT_2 = 181;
	public const int ENEMY_SLIME_02_L_WAIT_3 = 182;
	public const int ENEMY_SLIME_02_R_WAIT_1 = 183;
	public const int ENEMY_SLIME_02_R_WAIT_2 = 184;
	public const int ENEMY_SLIME_02_R_WAIT_3 = 185;
	public const int ENEMY_SLIME_03_D_WAIT_1 = 186;
	public const int ENEMY_SLIME_03_D_WAIT_2 = 187;
	public const int ENEMY_SLIME_03_D_WAIT_3 = 188;
	public const int ENEMY_SLIME_03_U_WAIT_1 = 189;
	public const int ENEMY_SLIME_03_U_WAIT_2 = 190;
	public const int ENEMY_SLIME_03_U_WAIT_3 = 191;
	public const int ENEMY_SLIME_03_L_WAIT_1 = 192;
	public const int ENEMY_SLIME_03_L_WAIT_2 = 193;
	public const int ENEMY_SLIME_03_L_WAIT_3 = 194;
	public const int ENEMY_SLIME_03_R_WAIT_1 = 195;
	public const int ENEMY_SLIME_03_R_WAIT_2 = 196;
	public const int ENEMY_SLIME_03_R_WAIT_3 = 197;
	public const int ENEMY_SLIME_04_D_WAIT_1 = 198;
	public const int ENEMY_SLIME_04_D_WAIT_2 = 199;
	public const int ENEMY_SLIME_04_D_WAIT_3 = 200;
	public const int ENEMY_SLIME_04_U_WAIT_1 = 201;
	public const int ENEMY_SLIME_04_U_WAIT_2 = 202;
	public const int ENEMY_SLIME_04_U_WAIT_3 = 203;
	public const int ENEMY_SLIME_04_L_WAIT_1 = 204;
	public const int ENEMY_SLIME_04_L_WAIT_2 = 205;
	public const int ENEMY_SLIME_04_L_WAIT_3 = 206;
	public const int ENEMY_SLIME_04_R_WAIT_1 = 207;
	public const int ENEMY_SLIME_04_R_WAIT_2 = 208;
	public const int ENEMY_SLIME_04_R_WAIT_3 = 209;
	public const int ENEMY_SLIME_BOSS_SP_D_WAIT_1 = 210;
	public const int ENEMY_SLIME_BOSS_SP_D_WAIT_2 = 211;
	public const int ENEMY_SLIME_BOSS_SP_D_WAIT_3 = 212;
	public const int ENEMY_SLIME_BOSS_SP_U_WAIT_1 = 213;
	public const int ENEMY_SLIME_BOSS_SP_U_WAIT_2 = 214;
	public const int ENEMY_SLIME_BOSS_SP_U_WAIT_3 = 215;
	public const int ENEMY_SLIME_BOSS_SP_L_WAIT_1 = 216;
	public const int ENEMY_SLIME_BOSS_SP_L_WAIT_2 = 217;
	public const int ENEMY_SLIME_BOSS_SP_L_WAIT_3 = 218;
	public const int ENEMY_SLIME_BOSS_SP_R_WAIT_1 = 219;
	public const int ENEMY_SLIME_BOSS_SP_R_WAIT_2 = 220;
	public const int ENEMY_SLIME_BOSS_SP_R_WAIT_3 = 221;
	/// <summary>
	/// Same twelve-per-variant layout as the slime block, for variants 01 to 04, at 222 to 269.
	/// Variant bases are 222, 234, 246 and 258. Each value equals the slime entry with the same
	/// variant, letter and frame plus 60. For example, ENEMY_SLIME_02_R_WAIT_3 is 185, so
	/// ENEMY_KOBOLD_02_R_WAIT_3 is 245.
	/// </summary>
	public const int ENEMY_KOBOLD_01_D_WAIT_1 = 222;
	public const int ENEMY_KOBOLD_01_D_WAIT_2 = 223;
	public const int ENEMY_KOBOLD_01_D_WAIT_3 = 224;
	public const int ENEMY_KOBOLD_01_U_WAIT_1 = 225;
	public const int ENEMY_KOBOLD_01_U_WAIT_2 = 226;
	public const int ENEMY_KOBOLD_01_U_WAIT_3 = 227;
	public const int ENEMY_KOBOLD_01_L_WAIT_1 = 228;
	public const int ENEMY_KOBOLD_01_L_WAIT_2 = 229;
	public const int ENEMY_KOBOLD_01_L_WAIT_3 = 230;
	public const int ENEMY_KOBOLD_01_R_WAIT_1 = 231;
	public const int ENEMY_KOBOLD_01_R_WAIT_2 = 232;
	public const int ENEMY_KOBOLD_01_R_WAIT_3 = 233;
	public const int ENEMY_KOBOLD_02_D_WAIT_1 = 234;
	public const int ENEMY_KOBOLD_02_D_WAIT_2 = 235;
	public const int ENEMY_KOBOLD_02_D_WAIT_3 = 236;
	public const int ENEMY_KOBOLD_02_U_WAIT_1 = 237;
	public const int ENEMY_KOBOLD_02_U_WAIT_2 = 238;
	public const int ENEMY_KOBOLD_02_U_WAIT_3 = 239;
	public const int ENEMY_KOBOLD_02_L_WAIT_1 = 240;
	public const int ENEMY_KOBOLD_02_L_WAIT_2 = 241;
	public const int ENEMY_KOBOLD_02_L_WAIT_3 = 242;
	public const int ENEMY_KOBOLD_02_R_WAIT_1 = 243;
	public const int ENEMY_KOBOLD_02_R_WAIT_2 = 244;
	public const int ENEMY_KOBOLD_02_R_WAIT_3 = 245;
	public const int ENEMY_KOBOLD_03_D_WAIT_1 = 246;
	public const int ENEMY_KOBOLD_03_D_WAIT_2 = 247;
	public const int ENEMY_KOBOLD_03_D_WAIT_3 = 248;
	public const int ENEMY_KOBOLD_03_U_WAIT_1 = 249;
	public const int ENEMY_KOBOLD_03_U_WAIT_2 = 250;
	public const int ENEMY_KOBOLD_03_U_WAIT_3 = 251;
	public const int ENEMY_KOBOLD_03_L_WAIT_1 = 252;
	public const int ENEMY_KOBOLD_03_L_WAIT_2 = 253;
	public const int ENEMY_KOBOLD_03_L_WAIT_3 = 254;
	public const int ENEMY_KOBOLD_03_R_WAIT_1 = 255;
	public const int ENEMY_KOBOLD_03_R_WAIT_2 = 256;
	public const int ENEMY_KOBOLD_03_R_WAIT_3 = 257;
	public const int ENEMY_KOBOLD_04_D_WAIT_1 = 258;
	public const int ENEMY_KOBOLD_04_D_WAIT_2 = 259;
	public const int ENEMY_KOBOLD_04_D_WAIT_3 = 260;
	public const int ENEMY_KOBOLD_04_U_WAIT_1 = 261;
	public const int ENEMY_KOBOLD_04_U_WAIT_2 = 262;
	public const int ENEMY_KOBOLD_04_U_WAIT_3 = 263;
	public const int ENEMY_KOBOLD_04_L_WAIT_1 = 264;
	public const int ENEMY_KOBOLD_04_L_WAIT_2 = 265;
	public const int ENEMY_KOBOLD_04_L_WAIT_3 = 266;
	public const int ENEMY_KOBOLD_04_R_WAIT_1 = 267;
	public const int ENEMY_KOBOLD_04_R_WAIT_2 = 268;
	public const int ENEMY_KOBOLD_04_R_WAIT_3 = 269;
	/// <summary>
	/// Each golem group holds five frames, WAIT_1 to WAIT_3 then ATTACK_1 and ATTACK_2, so a
	/// variant with its D, U, L, R groups takes 20 values. Variant base is 270 + 20k, giving 270,
	/// 290, 310, 330 and 350 for 01 to 05. ATTACK_1 sits at group base + 3. For example,
	/// ENEMY_GOLEM_04_U_ATTACK_2 is 330 + 5 + 4 = 339.
	/// </summary>
	public const int ENEMY_GOLEM_01_D_WAIT_1 = 270;
	public const int ENEMY_GOLEM_01_D_WAIT_2 = 271;
	public const int ENEMY_GOLEM_01_D_WAIT_3 = 272;
	public const int ENEMY_GOLEM_01_D_ATTACK_1 = 273;
	public const int ENEMY_GOLEM_01_D_ATTACK_2 = 274;
	public const int ENEMY_GOLEM_01_U_WAIT_1 = 275;
	public const int ENEMY_GOLEM_01_U_WAIT_2 = 276;
	public const int ENEMY_GOLEM_01_U_WAIT_3 = 277;
	public const int ENEMY_GOLEM_01_U_ATTACK_1 = 278;
	public const int ENEMY_GOLEM_01_U_ATTACK_2 = 279;
	public const int ENEMY_GOLEM_01_L_WAIT_1 = 280;
	public const int ENEMY_GOLEM_01_L_WAIT_2 = 281;
	public const int ENEMY_GOLEM_01_L_WAIT_3 = 282;
	public const int ENEMY_GOLEM_01_L_ATTACK_1 = 283;
	public const int ENEMY_GOLEM_01_L_ATTACK_2 = 284;
	public const int ENEMY_GOLEM_01_R_WAIT_1 = 285;
	public const int ENEMY_GOLEM_01_R_WAIT_2 = 286;
	public const int ENEMY_GOLEM_01_R_WAIT_3 = 287;
	public const int ENEMY_GOLEM_01_R_ATTACK_1 = 288;
	public const int ENEMY_GOLEM_01_R_ATTACK_2 = 289;
	public const int ENEMY_GOLEM_02_D_WAIT_1 = 290;
	public const int ENEMY_GOLEM_02_D_WAIT_2 = 291;
	public const int ENEMY_GOLEM_02_D_WAIT_3 = 292;
	public const int ENEMY_GOLEM_02_D_ATTACK_1 = 293;
	public const int ENEMY_GOLEM_02_D_ATTACK_2 = 294;
	public const int ENEMY_GOLEM_02_U_WAIT_1 = 295;
	public const int ENEMY_GOLEM_02_U_WAIT_2 = 296;
	public const int ENEMY_GOLEM_02_U_WAIT_3 = 297;
	public const int ENEMY_GOLEM_02_U_ATTACK_1 = 298;
	public const int ENEMY_GOLEM_02_U_ATTACK_2 = 299;
	public const int ENEMY_GOLEM_02_L_WAIT_1 = 300;
	public const int ENEMY_GOLEM_02_L_WAIT_2 = 301;
	public const int ENEMY_GOLEM_02_L_WAIT_3 = 302;
	public const int ENEMY_GOLEM_02_L_ATTACK_1 = 303;
	public const int ENEMY_GOLEM_02_L_ATTACK_2 = 304;
	public const int ENEMY_GOLEM_02_R_WAIT_1 = 305;
	public const int ENEMY_GOLEM_02_R_WAIT_2 = 306;
	public const int ENEMY_GOLEM_02_R_WAIT_3 = 307;
	public const int ENEMY_GOLEM_02_R_ATTACK_1 = 308;
	public const int ENEMY_GOLEM_02_R_ATTACK_2 = 309;
	public const int ENEMY_GOLEM_03_D_WAIT_1 = 310;
	public const int ENEMY_GOLEM_03_D_WAIT_2 = 311;
	public const int ENEMY_GOLEM_03_D_WAIT_3 = 312;
	public const int ENEMY_GOLEM_03_D_ATTACK_1 = 313;
	public const int ENEMY_GOLEM_03_D_ATTACK_2 = 314;
	public const int ENEMY_GOLEM_03_U_WAIT_1 = 315;
	public const int ENEMY_GOLEM_03_U_WAIT_2 = 316;
	public const int ENEMY_GOLEM_03_U_WAIT_3 = 317;
	public const int ENEMY_GOLEM_03_U_ATTACK_1 = 318;
	public const int ENEMY_GOLEM_03_U_ATTACK_2 = 319;
	public const int ENEMY_GOLEM_03_L_WAIT_1 = 320;
	public const int ENEMY_GOLEM_03_L_WAIT_2 = 321;
	public const int ENEMY_GOLEM_03_L_WAIT_3 = 322;
	public const int ENEMY_GOLEM_03_L_ATTACK_1 = 323;
	public const int ENEMY_GOLEM_03_L_ATTACK_2 = 324;
	public const int ENEMY_GOLEM_03_R_WAIT_1 = 325;
	public const int ENEMY_GOLEM_03_R_WAIT_2 = 326;
	public const int ENEMY_GOLEM_03_R_WAIT_3 = 327;
	public const int ENEMY_GOLEM_03_R_ATTACK_1 = 328;
	public const int ENEMY_GOLEM_03_R_ATTACK_2 = 329;
	public const int ENEMY_GOLEM_04_D_WAIT_1 = 330;
	public const int ENEMY_GOLEM_04_D_WAIT_2 = 331;
	public const int ENEMY_GOLEM_04_D_WAIT_3 = 332;
	public const int ENEMY_GOLEM_04_D_ATTACK_1 = 333;
	public const int ENEMY_GOLEM_04_D_ATTACK_2 = 334;
	public const int ENEMY_GOLEM_04_U_WAIT_1 = 335;
	public const int ENEMY_GOLEM_04_U_WAIT_2 = 336;
	public const int ENEMY_GOLEM_04_U_WAIT_3 = 337;
	public const int ENEMY_GOLEM_04_U_ATTACK_1 = 338;
	public const int ENEMY_GOLEM_04_U_ATTACK_2 = 339;
	public const int ENEMY_GOLEM_04_L_WAIT_1 = 340;
	public const int ENEMY_GOLEM_04_L_WAIT_2 = 341;
	public const int ENEMY_GOLEM_04_L_WAIT_3 = 342;
	public const int ENEMY_GOLEM_04_L_ATTACK_1 = 343;
	public const int ENEMY_GOLEM_04_L_ATTACK_2 = 344;
	public const int ENEMY_GOLEM_04_R_WAIT_1 = 345;
	public const int ENEMY_GOLEM_04_R_WAIT_2 = 346;
	public const int ENEMY_GOLEM_04_R_WAIT_3 = 347;
	public const int ENEMY_GOLEM_04_R_ATTACK_1 = 348;
	public const int ENEMY_GOLEM_04_R_ATTACK_2 = 349;
	public const int ENEMY_GOLEM_05_D_WAIT_1 = 350;
	public const int ENEMY_GOLEM_05_D_WAIT_2 = 351;
	public const int ENEMY_GOLEM_05_D_WAIT_3 = 352;
	public const int ENEMY_GOLEM_05_D_ATTACK_1 = 353;
	public const int ENEMY_GOLEM_05_D_ATTACK_2 = 354;
	public const int ENEMY_GOLEM_05_U_WAIT_1 = 355;
	public const int ENEMY_GOLEM_05_U_WAIT_2 = 356;
	public const int ENEMY_GOLEM_05_U_WAIT_3 = 357;
	public const int ENEMY_GOLEM_05_U_ATTACK_1 = 358;
	public const int ENEMY_GOLEM_05_U_ATTACK_2 = 359;
	public const int ENEMY_GOLEM_05_L_WAIT_1 = 360;
	public const int ENEMY_GOLEM_05_L_WAIT_2 = 361;
	public const int ENEMY_GOLEM_05_L_WAIT_3 = 362;
	public const int ENEMY_GOLEM_05_L_ATTACK_1 = 363;
	public const int ENEMY_GOLEM_05_L_ATTACK_2 = 364;
	public const int ENEMY_GOLEM_05_R_WAIT_1 = 365;
	public const int ENEMY_GOLEM_05_R_WAIT_2 = 366;
	public const int ENEMY_GOLEM_05_R_WAIT_3 = 367;
	public const int ENEMY_GOLEM_05_R_ATTACK_1 = 368;
	public const int ENEMY_GOLEM_05_R_ATTACK_2 = 369;
	/// <summary>
	/// The three-frame groups here run D, L, R, U, unlike the D, U, L, R order of the player, NPC
	/// and other enemy blocks. The group bases are therefore D 370, L 373, R 376 and U 379. The U
	/// group is last, not second, so a formula copied from the player block would land on the wrong
	/// frames.
	/// </summary>
	public const int ENEMY_DEMON_01_D_WAIT_1 = 370;
	public const int ENEMY_DEMON_01_D_WALK_1 = 371;
	public const int ENEMY_DEMON_01_D_WALK_2 = 372;
	public const int ENEMY_DEMON_01_L_WAIT_1 = 373;
	public const int ENEMY_DEMON_01_L_WALK_1 = 374;
	public const int ENEMY_DEMON_01_L_WALK_2 = 375;
	public const int ENEMY_DEMON_01_R_WAIT_1 = 376;
	public const int ENEMY_DEMON_01_R_WALK_1 = 377;
	public const int ENEMY_DEMON_01_R_WALK_2 = 378;
	public const int ENEMY_DEMON_01_U_WAIT_1 = 379;
	public const int ENEMY_DEMON_01_U_WALK_1 = 380;
	public const int ENEMY_DEMON_01_U_WALK_2 = 381;
	/// <summary>
	/// The generator has a single frame at 382. The four crystal entries follow at 383 to 386 in
	/// the order NONE, FIRE, ICE, THUNDER. The SkillIcon_Element and ItemIcon_Grimoire blocks list
	/// their elements in this same order.
	/// </summary>
	public const int ENEMY_GENERATOR_01_D_WAIT_1 = 382;
	public const int ENEMY_CRYSTAL_ELEMENT_NONE_01 = 383;
	public const int ENEMY_CRYSTAL_ELEMENT_FIRE_01 = 384;
	public const int ENEMY_CRYSTAL_ELEMENT_ICE_01 = 385;
	public const int ENEMY_CRYSTAL_ELEMENT_THUNDER_01 = 386;
	/// <summary>
	/// Map objects span 387 to 404. The seven single-frame containers and gems come first, then
	/// TreasureBox S1, S2, S3 and EX2 at 394 to 397. Lava_01 follows with seven frames at 398 to
	/// 404, so Lava_01_0n equals 397 + n.
	/// </summary>
	public const int MapObject_Barrel_01_01 = 387;
	public const int MapObject_Pot_01_01 = 388;
	public const int MapObject_WoodenBox_01_01 = 389;
	public const int MapObject_Sapphire_01_01 = 390;
	public const int MapObject_Sapphire_02_01 = 391;
	public const int MapObject_Ruby_01_01 = 392;
	public const int MapObject_Ruby_02_01 = 393;
	public const int MapObject_TreasureBox_S1_01 = 394;
	public const int MapObject_TreasureBox_S2_01 = 395;
	public const int MapObject_TreasureBox_S3_01 = 396;
	public const int MapObject_TreasureBox_EX2_01 = 397;
	public const int MapObject_Lava_01_01 = 398;
	public const int MapObject_Lava_01_02 = 399;
	public const int MapObject_Lava_01_03 = 400;
	public const int MapObject_Lava_01_04 = 401;
	public const int MapObject_Lava_01_05 = 402;
	public const int MapObject_Lava_01_06 = 403;
	public const int MapObject_Lava_01_07 = 404;
	/// <summary>
	/// Effect identifiers run from 405 to 526. The earlier entries, up to the light sprites at 415
	/// to 420, are single sprites with no numbered frame series.
	/// </summary>
	public const int EFFECT_SMOKE_01 = 405;
	public const int EFFECT_DASH_SMOKE_01 = 406;
	public const int EFFECT_GAS_POISON = 407;
	public const int EFFECT_HELL_FIRE_WALL_SMOKE = 408;
	public const int EFFECT_PLAYER_FIND = 409;
	public const int EFFECT_PLAYER_LOST = 410;
	public const int EFFECT_GOAL_PORTAL_FRAME = 411;
	public const int EFFECT_GOAL_PORTAL_BALL = 412;
	public const int EFFECT_GOAL_PORTAL_LIGHT = 413;
	public const int EFFECT_WARP_PORTAL_FRAME = 414;
	public const int Effect_PlayerLight1 = 415;
	public const int Effect_PlayerLight2 = 416;
	public const int Effect_EnemyLight_Slime = 417;
	public const int Effect_EnemyLight_Kobold = 418;
	public const int Effect_EnemyLight_Golem = 419;
	public const int Effect_EnemyLight_Generator = 420;
	public const int EFFECT_CLUSTER_01 = 421;
	public const int EFFECT_IMPACT_01 = 422;
	public const int EFFECT_CHARGE_01 = 423;
	public const int EFFECT_DAMAGE_NONE_WAVE_01 = 424;
	public const int EFFECT_DAMAGE_FIRE_WAVE_01 = 425;
	/// <summary>
	/// Eight frames fill 426 to 433, so EFFECT_DAMAGE_FIRE_EXPLODE_0n equals 425 + n. The fire wave
	/// entry just before them at 425 is a separate sprite, not frame zero of this run.
	/// </summary>
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_01 = 426;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_02 = 427;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_03 = 428;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_04 = 429;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_05 = 430;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_06 = 431;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_07 = 432;
	public const int EFFECT_DAMAGE_FIRE_EXPLODE_08 = 433;
	public const int EFFECT_DAMAGE_ICE_WAVE_01 = 434;
	public const int EFFECT_DAMAGE_ICE_CHILL_01 = 435;
	public const int EFFECT_DAMAGE_THUNDER_WAVE_01 = 436;
	/// <summary>
	/// Five SHOCK frames sit at 437 to 441 and five SHOCK_R frames at 442 to 446. Each SHOCK_R
	/// frame equals the SHOCK frame with the same number plus 5, for example 438 + 5 = 443 for _02.
	/// </summary>
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_01 = 437;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_02 = 438;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_03 = 439;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_04 = 440;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_05 = 441;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_R_01 = 442;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_R_02 = 443;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_R_03 = 444;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_R_04 = 445;
	public const int EFFECT_DAMAGE_THUNDER_SHOCK_R_05 = 446;
	public const int EFFECT_DARK_BALL = 447;
	public const int EFFECT_FIRE_SPARKS = 448;
	/// <summary>
	/// From 449 through 466, each name X is followed directly by X_ADD, so X_ADD equals X + 1. That
	/// gives nine such pairs, ending with THUNDER at 465 and 466. DARK_BALL at 447 and FIRE_SPARKS
	/// at 448, just before them, have no _ADD partner.
	/// </summary>
	public const int EFFECT_GRAVITY_BALL = 449;
	public const int EFFECT_GRAVITY_BALL_ADD = 450;
	public const int EFFECT_GRAVITY_FIELD = 451;
	public const int EFFECT_GRAVITY_FIELD_ADD = 452;
	public const int EFFECT_SATELLITE_BALL = 453;
	public const int EFFECT_SATELLITE_BALL_ADD = 454;
	public const int EFFECT_ARC_MAGIC_RAY_BALL = 455;
	public const int EFFECT_ARC_MAGIC_RAY_BALL_ADD = 456;
	public const int EFFECT_HELL_BOMB_BALL = 457;
	public const int EFFECT_HELL_BOMB_BALL_ADD = 458;
	public const int EFFECT_BALL_OF_MAGIC = 459;
	public const int EFFECT_BALL_OF_MAGIC_ADD = 460;
	public const int EFFECT_BALL_OF_FIRE = 461;
	public const int EFFECT_BALL_OF_FIRE_ADD = 462;
	public const int EFFECT_BALL_OF_ICE = 463;
	/// <summary>
	/// ICICLE, FIRE_PILLAR and the three EARTH_WALL kinds each have four frames. Their bases are
	/// ICICLE 469, FIRE_PILLAR 473, EARTH_WALL_ROCK 477, EARTH_WALL_FIRE 481 and EARTH_WALL_POISON
	/// 485. Frame n sits at base + n - 1, so EFFECT_EARTH_WALL_FIRE_03 is 483.
	/// </summary>
	public const int EFFECT_BALL_OF_ICE_ADD = 464;
	public const int EFFECT_BALL_OF_THUNDER = 465;
	public const int EFFECT_BALL_OF_THUNDER_ADD = 466;
	public const int EFFECT_ICE_BALL = 467;
	public const int EFFECT_DIAMOND_DUST_01 = 468;
	public const int EFFECT_ICICLE_01 = 469;
	public const int EFFECT_ICICLE_02 = 470;
	public const int EFFECT_ICICLE_03 = 471;
	public const int EFFECT_ICICLE_04 = 472;
	public const int EFFECT_FIRE_PILLAR_01 = 473;
	public const int EFFECT_FIRE_PILLAR_02 = 474;
	public const int EFFECT_FIRE_PILLAR_03 = 475;
	public const int EFFECT_FIRE_PILLAR_04 = 476;
	public const int EFFECT_EARTH_WALL_ROCK_01 = 477;
	public const int EFFECT_EARTH_WALL_ROCK_02 = 478;
	public const int EFFECT_EARTH_WALL_ROCK_03 = 479;
	public const int EFFECT_EARTH_WALL_ROCK_04 = 480;
	public const int EFFECT_EARTH_WALL_FIRE_01 = 481;
	public const int EFFECT_EARTH_WALL_FIRE_02 = 482;
	public const int EFFECT_EARTH_WALL_FIRE_03 = 483;
	public const int EFFECT_EARTH_WALL_FIRE_04 = 484;
	public const int EFFECT_EARTH_WALL_POISON_01 = 485;
	public const int EFFECT_EARTH_WALL_POISON_02 = 486;
	public const int EFFECT_EARTH_WALL_POISON_03 = 487;
	public const int EFFECT_EARTH_WALL_POISON_04 = 488;
	public const int EFFECT_LIGHTNING_01 = 489;
	public const int EFFECT_LIGHTNING_02 = 490;
	public const int EFFECT_LIGHTNING_03 = 491;
	/// <summary>
	/// Unlike the interleaved pairs above, the three LIGHTNING _ADD entries come after all three
	/// plain ones, so each is the plain value plus 3. For example, _01 is 489 and _01_ADD is 492.
	/// THUNDER_BALL returns to the adjacent +1 pairing at 496 and 497. The two NOTICE_ADD entries
	/// at 498 and 499 have no plain partner.
	/// </summary>
	public const int EFFECT_LIGHTNING_01_ADD = 492;
	public const int EFFECT_LIGHTNING_02_ADD = 493;
	public const int EFFECT_LIGHTNING_03_ADD = 494;
	public const int EFFECT_LIGHTNING_LIGHT_01 = 495;
	public const int EFFECT_THUNDER_BALL = 496;
	public const int EFFECT_THUNDER_BALL_ADD = 497;
	public const int EFFECT_THUNDER_NOTICE_ADD = 498;
	public const int EFFECT_FIRE_PILLAR_NOTICE_ADD = 499;
	public const int Effect_HellFire_Ground = 500;
	/// <summary>
	/// Slow has seven frames at 501 to 507, so EFFECT_Abnormal_Slow_0n equals 500 + n. Poison
	/// follows as a single frame at 508.
	/// </summary>
	public const int EFFECT_Abnormal_Slow_01 = 501;
	public const int EFFECT_Abnormal_Slow_02 = 502;
	public const int EFFECT_Abnormal_Slow_03 = 503;
	public const int EFFECT_Abnormal_Slow_04 = 504;
	public const int EFFECT_Abnormal_Slow_05 = 505;
	public const int EFFECT_Abnormal_Slow_06 = 506;
	public const int EFFECT_Abnormal_Slow_07 = 507;
	public const int EFFECT_Abnormal_Poison_01 = 508;
	public const int Effect_RecoveryCommon_Light = 509;
	/// <summary>
	/// After the shared light at 509, four recovery kinds each take S, M and L in that order. Bases
	/// step by 3: Hp 510, Mp 513, AbnormalStatus 516, Elixir 519. M sits at base + 1 and L at base
	/// + 2, so Effect_RecoveryMp_L is 515.
	/// </summary>
	public const int Effect_RecoveryHp_S = 510;
	public const int Effect_RecoveryHp_M = 511;
	public const int Effect_RecoveryHp_L = 512;
	public const int Effect_RecoveryMp_S = 513;
	public const int Effect_RecoveryMp_M = 514;
	public const int Effect_RecoveryMp_L = 515;
	public const int Effect_RecoveryAbnormalStatus_S = 516;
	public const int Effect_RecoveryAbnormalStatus_M = 517;
	public const int Effect_RecoveryAbnormalStatus_L = 518;
	public const int Effect_RecoveryElixir_S = 519;
	public const int Effect_RecoveryElixir_M = 520;
	public const int Effect_RecoveryElixir_L = 521;
	/// <summary>
	/// Five frames fill 522 to 526, the last effect identifiers. They are followed immediately by
	/// the window-piece blocks.
	/// </summary>
	public const int Effect_DemonAura_01 = 522;
	public const int Effect_DemonAura_02 = 523;
	public const int Effect_DemonAura_03 = 524;
	public const int Effect_DemonAura_04 = 525;
	public const int Effect_DemonAura_05 = 526;
	/// <summary>
	/// Each nine-piece set lists its suffixes as UL, UC, UR, CL, CC, CR, DL, DC, DR. Take r as the
	/// index of the first letter (U, C, D as 0, 1, 2) and c as the index of the second (L, C, R as
	/// 0, 1, 2). A piece is then at base + 3r + c. For example, CommonPanel_B_CR is 536 + 3 + 2 =
	/// 541.
	/// </summary>
	public const int CommonPanel_A_UL = 527;
	public const int CommonPanel_A_UC = 528;
	public const int CommonPanel_A_UR = 529;
	public const int CommonPanel_A_CL = 530;
	public const int CommonPanel_A_CC = 531;
	public const int CommonPanel_A_CR = 532;
	public const int CommonPanel_A_DL = 533;
	public const int CommonPanel_A_DC = 534;
	public const int CommonPanel_A_DR = 535;
	public const int CommonPanel_B_UL = 536;
	public const int CommonPanel_B_UC = 537;
	public const int CommonPanel_B_UR = 538;
	public const int CommonPanel_B_CL = 539;
	public const int CommonPanel_B_CC = 540;
	public const int CommonPanel_B_CR = 541;
	public const int CommonPanel_B_DL = 542;
	public const int CommonPanel_B_DC = 543;
	public const int CommonPanel_B_DR = 544;
	/// <summary>
	/// This set and the two CommonButton sets use the same nine-piece order, with bases
	/// MessageWindow 545, CommonButton_A 554 and CommonButton_B 563. CursorFrame follows at 572, so
	/// CursorFrame_DC is 572 + 6 + 1 = 579.
	/// </summary>
	public const int MessageWindow_UL = 545;
	public const int MessageWindow_UC = 546;
	public const int MessageWindow_UR = 547;
	public const int MessageWindow_CL = 548;
	public const int MessageWindow_CC = 549;
	public const int MessageWindow_CR = 550;
	public const int MessageWindow_DL = 551;
	public const int MessageWindow_DC = 552;
	public const int MessageWindow_DR = 553;
	public const int CommonButton_A_UL = 554;
	public const int CommonButton_A_UC = 555;
	public const int CommonButton_A_UR = 556;
	public const int CommonButton_A_CL = 557;
	public const int CommonButton_A_CC = 558;
	public const int CommonButton_A_CR = 559;
	public const int CommonButton_A_DL = 560;
	public const int CommonButton_A_DC = 561;
	public const int CommonButton_A_DR = 562;
	public const int CommonButton_B_UL = 563;
	public const int CommonButton_B_UC = 564;
	public const int CommonButton_B_UR = 565;
	public const int CommonButton_B_CL = 566;
	public const int CommonButton_B_CC = 567;
	public const int CommonButton_B_CR = 568;
	public const int CommonButton_B_DL = 569;
	public const int CommonButton_B_DC = 570;
	public const int CommonButton_B_DR = 571;
	public const int CursorFrame_UL = 572;
	public const int CursorFrame_UC = 573;
	public const int CursorFrame_UR = 574;
	public const int CursorFrame_CL = 575;
	public const int CursorFrame_CC = 576;
	public const int CursorFrame_CR = 577;
	public const int CursorFrame_DL = 578;
	public const int CursorFrame_DC = 579;
	public const int CursorFrame_DR = 580;
	/// <summary>
	/// Three three-piece sets, ordered L, C, R, break up the nine-piece runs. They are
	/// CommonItemPanel at 581, CategoryPanel_Expend at 602 and ItemGetWindow at 614. Each takes
	/// only three values, so later bases cannot be found by counting in steps of nine.
	/// </summary>
	public const int CommonItemPanel_L = 581;
	public const int CommonItemPanel_C = 582;
	public const int CommonItemPanel_R = 583;
	public const int CategoryPanel_Weapon_UL = 584;
	public const int CategoryPanel_Weapon_UC = 585;
	public const int CategoryPanel_Weapon_UR = 586;
	public const int CategoryPanel_Weapon_CL = 587;
	public const int CategoryPanel_Weapon_CC = 588;
	public const int CategoryPanel_Weapon_CR = 589;
	public const int CategoryPanel_Weapon_DL = 590;
	public const int CategoryPanel_Weapon_DC = 591;
	public const int CategoryPanel_Weapon_DR = 592;
	public const int CategoryPanel_Stone_UL = 593;
	public const int CategoryPanel_Stone_UC = 594;
	public const int CategoryPanel_Stone_UR = 595;
	public const int CategoryPanel_Stone_CL = 596;
	public const int CategoryPanel_Stone_CC = 597;
	public const int CategoryPanel_Stone_CR = 598;
	public const int CategoryPanel_Stone_DL = 599;
	public const int CategoryPanel_Stone_DC = 600;
	public const int CategoryPanel_Stone_DR = 601;
	/// <summary>
	/// The Weapon base is 584, Stone follows nine later at 593, and Skill lies twelve after Stone
	/// at 605. The gap is twelve because these three Expend pieces sit in between.
	/// </summary>
	public const int CategoryPanel_Expend_L = 602;
	public const int CategoryPanel_Expend_C = 603;
	public const int CategoryPanel_Expend_R = 604;
	public const int CategoryPanel_Skill_UL = 605;
	public const int CategoryPanel_Skill_UC = 606;
	public const int CategoryPanel_Skill_UR = 607;
	public const int CategoryPanel_Skill_CL = 608;
	public const int CategoryPanel_Skill_CC = 609;
	public const int CategoryPanel_Skill_CR = 610;
	public const int CategoryPanel_Skill_DL = 611;
	public const int CategoryPanel_Skill_DC = 612;
	public const int CategoryPanel_Skill_DR = 613;
	public const int ItemGetWindow_L = 614;
	public const int ItemGetWindow_C = 615;
	public const int ItemGetWindow_R = 616;
	public const int TitleBgLine = 617;
	public const int CommonBg = 618;
	public const int SysScr_UpperBarBg = 619;
	public const int SysScr_Btn_Return = 620;
	public const int SymbolIcon_Attack = 621;
	public const int SymbolIcon_StoneSlot = 622;
	public const int SysScr_NewIcon = 623;
	/// <summary>
	/// Only the digits 0 to 5 exist, at 624 to 629, with digit d at 624 + d. There is no entry for
	/// 6 to 9: 624 + 6 is 630, which is SubTitle_Setup.
	/// </summary>
	public const int SysScr_BigNumber_0 = 624;
	public const int SysScr_BigNumber_1 = 625;
	public const int SysScr_BigNumber_2 = 626;
	public const int SysScr_BigNumber_3 = 627;
	public const int SysScr_BigNumber_4 = 628;
	public const int SysScr_BigNumber_5 = 629;
	public const int SubTitle_Setup = 630;
	public const int SubTitle_Shop = 631;
	public const int SubTitle_StageSelect = 632;
	public const int SubTitle_Config = 633;
	public const int SubTitle_Gallery = 634;
	public const int SysScr_Btn_Tab_Buy = 635;
	public const int SysScr_Btn_Tab_Sell = 636;
	public const int SysScr_Btn_Tab_Equip = 637;
	public const int SysScr_Btn_Tab_Skill = 638;
	public const int ItemPanel_Panel_Weapon = 639;
	public const int ItemPanel_Panel_Skill = 640;
	public const int ItemPanel_SpIcon = 641;
	public const int InfoIndicator_IconBg = 642;
	/// <summary>
	/// The four grade texts sit at 643 to 646, so InfoIndicator_Text_Grade n equals 642 + n. The
	/// Setup_GradeIcon run follows the same numbering at 665 to 668, as 664 + n.
	/// </summary>
	public const int InfoIndicator_Text_Grade1 = 643;
	public const int InfoIndicator_Text_Grade2 = 644;
	public const int InfoIndicator_Text_Grade3 = 645;
	public const int InfoIndicator_Text_Grade4 = 646;
	public const int InfoIndicator_Text_Hp = 647;
	public const int InfoIndicator_Text_Mp = 648;
	public const int InfoIndicator_Text_UseMp = 649;
	public const int InfoIndicator_Text_Attack = 650;
	public const int InfoIndicator_Text_TotalAttack = 651;
	public const int InfoIndicator_Text_StoneSlot = 652;
	public const int InfoIndicator_SpIcon = 653;
	public const int InfoIndicator_Allow = 654;
	public const int Title_Logo_Publisher = 655;
	public const int Title_Logo_Title = 656;
	public const int Title_Menu_Config = 657;
	public const int Title_Menu_Credit = 658;
	public const int Title_Menu_Yes = 659;
	public const int Title_Menu_No = 660;
	public const int MainMenu_Btn_Text_StageSelect = 661;
	public const int MainMenu_Btn_Text_Setup = 662;
	public const int MainMenu_Btn_Text_Shop = 663;
	public const int MainMenu_Btn_Text_Gallery = 664;
	public const int Setup_GradeIcon_1 = 665;
	public const int Setup_GradeIcon_2 = 666;
	public const int Setup_GradeIcon_3 = 667;
	public const int Setup_GradeIcon_4 = 668;
	public const int Shop_CtgText_Weapon = 669;
	public const int Shop_CtgText_Stone = 670;
	public const int Shop_CtgText_Expend = 671;
	public const int Shop_CtgText_Grimoire = 672;
	public const int Shop_Chara = 673;
	/// <summary>
	/// The images S1 to S3 sit at 674 to 676, so StageSelect_Image_Sn equals 673 + n. The same S1
	/// to S3 suffixes appear in the treasure box map objects at 394 to 396.
	/// </summary>
	public const int StageSelect_Image_S1 = 674;
	public const int StageSelect_Image_S2 = 675;
	public const int StageSelect_Image_S3 = 676;
	public const int StageSelect_Stage_Normal = 677;
	public const int StageSelect_Stage_Hard = 678;
	public const int StageSelect_Diff_Normal = 679;
	public const int StageSelect_Diff_Hard = 680;
	public const int Config_Text_VolumeBgm = 681;
	public const int Config_Text_VolumeSe = 682;
	public const int Config_Text_DispOperate = 683;
	public const int Config_Text_Language = 684;
	public const int Config_Value_DispOperate_Pad = 685;
	public const int Config_Value_DispOperate_TouchPanel = 686;
	public const int Config_Value_Language_English = 687;
	public const int Config_Value_Language_Japanese = 688;
	public const int Credit_Title = 689;
	/// <summary>
	/// Each GaugeBg directly precedes its Gauge: Hp at 690 and 691, Mp at 692 and 693, Mana at 694
	/// and 695. Each gauge is therefore its background plus 1.
	/// </summary>
	public const int Guidance_Hp_GaugeBg = 690;
	public const int Guidance_Hp_Gauge = 691;
	public const int Guidance_Mp_GaugeBg = 692;
	public const int Guidance_Mp_Gauge = 693;
	public const int Guidance_Mana_GaugeBg = 694;
	public const int Guidance_Mana_Gauge = 695;
	public const int Guidance_Btn_DirKey = 696;
	public const int Guidance_Btn_Action_L = 697;
	public const int Guidance_Btn_Action_M = 698;
	public const int Guidance_Btn_Action_S = 699;
	public const int Guidance_Btn_Pause = 700;
	public const int Guidance_Btn_Skip = 701;
	public const int Guidance_GradeText = 702;
	/// <summary>
	/// The ten digits sit at 703 to 712, with digit d at 703 + d, and Colon follows at 713. For
	/// example, the time 12:05 would use 704, 705, 713, 703 and 708.
	/// </summary>
	public const int LimitTime_0 = 703;
	public const int LimitTime_1 = 704;
	public const int LimitTime_2 = 705;
	public const int LimitTime_3 = 706;
	public const int LimitTime_4 = 707;
	public const int LimitTime_5 = 708;
	public const int LimitTime_6 = 709;
	public const int LimitTime_7 = 710;
	public const int LimitTime_8 = 711;
	public const int LimitTime_9 = 712;
	public const int LimitTime_Colon = 713;
	/// <summary>
	/// Four frames fill 714 to 717, so MsgWnd_SkipIcon_0n equals 713 + n.
	/// </summary>
	public const int MsgWnd_SkipIcon_01 = 714;
	public const int MsgWnd_SkipIcon_02 = 715;
	public const int MsgWnd_SkipIcon_03 = 716;
	public const int MsgWnd_SkipIcon_04 = 717;
	/// <summary>
	/// The portraits fall into three groups. The first prefix has four at 718 to 721, the second
	/// four at 722 to 725, and the third only two at 726 and 727.
	/// </summary>
	public const int MsgWnd_Face_Emil_Normal = 718;
	public const int MsgWnd_Face_Emil_Motivated = 719;
	public const int MsgWnd_Face_Emil_Trouble = 720;
	public const int MsgWnd_Face_Emil_Angry = 721;
	public const int MsgWnd_Face_Fizz_Normal = 722;
	public const int MsgWnd_Face_Fizz_Smile = 723;
	public const int MsgWnd_Face_Fizz_Trouble = 724;
	public const int MsgWnd_Face_Fizz_Hopeless = 725;
	public const int MsgWnd_Face_Demon_Normal = 726;
	public const int MsgWnd_Face_Demon_Sweat = 727;
	public const int PauseMenu_Text_Return = 728;
	public const int PauseMenu_Text_Abort = 729;
	public const int Result_Title_PhaseResult = 730;
	public const int Result_Title_StageResult = 731;
	public const int Result_Title_MissionFailed = 732;
	public const int Result_Item_ClearTime = 733;
	public const int Result_Item_Rank = 734;
	public const int Result_Item_Bonus = 735;
	/// <summary>
	/// The ranks run S, A, B, C at 736 to 739. The treasure box frames after them take 740 to 742,
	/// and the Gold frames at 743 to 745 are each the plain frame plus 3.
	/// </summary>
	public const int Result_Rank_S = 736;
	public const int Result_Rank_A = 737;
	public const int Result_Rank_B = 738;
	public const int Result_Rank_C = 739;
	public const int Result_TreasureBox_01 = 740;
	public const int Result_TreasureBox_02 = 741;
	public const int Result_TreasureBox_03 = 742;
	public const int Result_TreasureBoxGold_01 = 743;
	public const int Result_TreasureBoxGold_02 = 744;
	public const int Result_TreasureBoxGold_03 = 745;
	public const int Result_No_Bnonus = 746;
	public const int Result_Bonus_Mana = 747;
	public const int Result_Effect_LightBall = 748;
	public const int Congratulations_Bg = 749;
	public const int Congratulations_Text_1 = 750;
	public const int Congratulations_Text_2 = 751;
	/// <summary>
	/// Locked at 752 has no Detail partner. The fourteen menu entries at 753 to 766 are mirrored by
	/// fourteen Detail entries at 767 to 780 in the same order, so each Detail value is its Menu
	/// value plus 14. For example, Gallery_Menu_Emil_05 is 760 and Gallery_Detail_Emil_05 is 774.
	/// </summary>
	public const int Gallery_Menu_Locked = 752;
	public const int Gallery_Menu_SplashScreen_01 = 753;
	public const int Gallery_Menu_Congratulations_01 = 754;
	public const int Gallery_Menu_Congratulations_02 = 755;
	public const int Gallery_Menu_Emil_01 = 756;
	public const int Gallery_Menu_Emil_02 = 757;
	public const int Gallery_Menu_Emil_03 = 758;
	public const int Gallery_Menu_Emil_04 = 759;
	public const int Gallery_Menu_Emil_05 = 760;
	public const int Gallery_Menu_Emil_06 = 761;
	public const int Gallery_Menu_Emil_07 = 762;
	public const int Gallery_Menu_Fizz_01 = 763;
	public const int Gallery_Menu_Fizz_02 = 764;
	public const int Gallery_Menu_Monster_01 = 765;
	public const int Gallery_Menu_Dot_01 = 766;
	public const int Gallery_Detail_SplashScreen_01 = 767;
	public const int Gallery_Detail_Congratulations_01 = 768;
	public const int Gallery_Detail_Congratulations_02 = 769;
	public const int Gallery_Detail_Emil_01 = 770;
	public const int Gallery_Detail_Emil_02 = 771;
	public const int Gallery_Detail_Emil_03 = 772;
	public const int Gallery_Detail_Emil_04 = 773;
	public const int Gallery_Detail_Emil_05 = 774;
	public const int Gallery_Detail_Emil_06 = 775;
	public const int Gallery_Detail_Emil_07 = 776;
	public const int Gallery_Detail_Fizz_01 = 777;
	public const int Gallery_Detail_Fizz_02 = 778;
	public const int Gallery_Detail_Monster_01 = 779;
	public const int Gallery_Detail_Dot_01 = 780;
	public const int Tutorial_Chara = 781;
	public const int Tutorial_Event_001 = 782;
	public const int IconValue_01 = 783;
	public const int IconValue_02 = 784;
	public const int IconValue_03 = 785;
	/// <summary>
	/// Four element groups of three follow the crystal order NONE, FIRE, ICE, THUNDER, at bases
	/// 786, 789, 792 and 795. Four Support icons follow at 798 to 801. Each element icon plus 72
	/// gives the Grimoire entry in the same position. For example, SkillIcon_ElementFire_02 is 790
	/// and ItemIcon_Grimoire_ElementFire_2 is 862.
	/// </summary>
	public const int SkillIcon_ElementNone_01 = 786;
	public const int SkillIcon_ElementNone_02 = 787;
	public const int SkillIcon_ElementNone_03 = 788;
	public const int SkillIcon_ElementFire_01 = 789;
	public const int SkillIcon_ElementFire_02 = 790;
	public const int SkillIcon_ElementFire_03 = 791;
	public const int SkillIcon_ElementIce_01 = 792;
	public const int SkillIcon_ElementIce_02 = 793;
	public const int SkillIcon_ElementIce_03 = 794;
	public const int SkillIcon_ElementThunder_01 = 795;
	public const int SkillIcon_ElementThunder_02 = 796;
	public const int SkillIcon_ElementThunder_03 = 797;
	public const int SkillIcon_Support_01 = 798;
	public const int SkillIcon_Support_02 = 799;
	public const int SkillIcon_Support_03 = 800;
	public const int SkillIcon_Support_04 = 801;
	/// <summary>
	/// These icons mirror the ITEM_ entries: 16 globes, 16 bracelets, 18 stones and then the six
	/// consumables, ending at 857. Subtracting 732 from any value in 802 to 857 gives the ITEM_
	/// identifier in the same position.
	/// </summary>
	public const int ItemIcon_Globe_01 = 802;
	public const int ItemIcon_Globe_02 = 803;
	public const int ItemIcon_Globe_03 = 804;
	public const int ItemIcon_Globe_04 = 805;
	public const int ItemIcon_Globe_05 = 806;
	public const int ItemIcon_Globe_06 = 807;
	public const int ItemIcon_Globe_07 = 808;
	public const int ItemIcon_Globe_08 = 809;
	public const int ItemIcon_Globe_09 = 810;
	public const int ItemIcon_Globe_10 = 811;
	public const int ItemIcon_Globe_11 = 812;
	public const int ItemIcon_Globe_12 = 813;
	public const int ItemIcon_Globe_13 = 814;
	public const int ItemIcon_Globe_14 = 815;
	public const int ItemIcon_Globe_15 = 816;
	public const int ItemIcon_Globe_16 = 817;
	public const int ItemIcon_Bracelet_01 = 818;
	public const int ItemIcon_Bracelet_02 = 819;
	public const int ItemIcon_Bracelet_03 = 820;
	public const int ItemIcon_Bracelet_04 = 821;
	public const int ItemIcon_Bracelet_05 = 822;
	public const int ItemIcon_Bracelet_06 = 823;
	public const int ItemIcon_Bracelet_07 = 824;
	public const int ItemIcon_Bracelet_08 = 825;
	public const int ItemIcon_Bracelet_09 = 826;
	public const int ItemIcon_Bracelet_10 = 827;
	public const int ItemIcon_Bracelet_11 = 828;
	public const int ItemIcon_Bracelet_12 = 829;
	public const int ItemIcon_Bracelet_13 = 830;
	public const int ItemIcon_Bracelet_14 = 831;
	public const int ItemIcon_Bracelet_15 = 832;
	public const int ItemIcon_Bracelet_16 = 833;
	public const int ItemIcon_Stone_01 = 834;
	public const int ItemIcon_Stone_02 = 835;
	public const int ItemIcon_Stone_03 = 836;
	public const int ItemIcon_Stone_04 = 837;
	public const int ItemIcon_Stone_05 = 838;
	public const int ItemIcon_Stone_06 = 839;
	public const int ItemIcon_Stone_07 = 840;
	public const int ItemIcon_Stone_08 = 841;
	public const int ItemIcon_Stone_09 = 842;
	public const int ItemIcon_Stone_10 = 843;
	public const int ItemIcon_Stone_11 = 844;
	public const int ItemIcon_Stone_12 = 845;
	public const int ItemIcon_Stone_13 = 846;
	public const int ItemIcon_Stone_14 = 847;
	public const int ItemIcon_Stone_15 = 848;
	public const int ItemIcon_Stone_16 = 849;
	public const int ItemIcon_Stone_17 = 850;
	public const int ItemIcon_Stone_18 = 851;
	public const int ItemIcon_Expend_Herb = 852;
	public const int ItemIcon_Expend_Potion = 853;
	public const int ItemIcon_Expend_Ether = 854;
	public const int ItemIcon_Expend_Carrot = 855;
	public const int ItemIcon_Expend_Panacea = 856;
	public const int ItemIcon_Expend_Elixir = 857;
	public const int ItemIcon_Grimoire_ElementNone_1 = 858;
	public const int ItemIcon_Grimoire_ElementNone_2 = 859;
	public const int ItemIcon_Grimoire_ElementNone_3 = 860;
	public const int ItemIcon_Grimoire_ElementFire_1 = 861;
	public const int ItemIcon_Grimoire_ElementFire_2 = 862;
	public const int ItemIcon_Grimoire_ElementFire_3 = 863;
	public const int ItemIcon_Grimoire_ElementIce_1 = 864;
	public const int ItemIcon_Grimoire_ElementIce_2 = 865;
	public const int ItemIcon_Grimoire_ElementIce_3 = 866;
	public const int ItemIcon_Grimoire_ElementThunder_1 = 867;
	public const int ItemIcon_Grimoire_ElementThunder_2 = 868;
	public const int ItemIcon_Grimoire_ElementThunder_3 = 869;
	/// <summary>
	/// The four-frame groups here run U, D, L, R, at bases 870, 874, 878 and 882. That differs from
	/// the D, U, L, R order of the character blocks. Frame n sits at base + n - 1, so LockIcon_L_03
	/// is 880.
	/// </summary>
	public const int LockIcon_U_01 = 870;
	public const int LockIcon_U_02 = 871;
	public const int LockIcon_U_03 = 872;
	public const int LockIcon_U_04 = 873;
	public const int LockIcon_D_01 = 874;
	public const int LockIcon_D_02 = 875;
	public const int LockIcon_D_03 = 876;
	public const int LockIcon_D_04 = 877;
	public const int LockIcon_L_01 = 878;
	public const int LockIcon_L_02 = 879;
	public const int LockIcon_L_03 = 880;
	public const int LockIcon_L_04 = 881;
	public const int LockIcon_R_01 = 882;
	public const int LockIcon_R_02 = 883;
	public const int LockIcon_R_03 = 884;
	public const int LockIcon_R_04 = 885;
	public const int NextIcon = 886;
	public const int Balloon_Base = 887;
	public const int Balloon_Exclamation = 888;
	public const int Balloon_Anger = 889;
	public const int Balloon_Dot = 890;
	/// <summary>
	/// The base sprite is directly followed by the On and Off texts at 892 and 893. Guidance_Btn_R
	/// at 894 stands apart from the other Guidance_ entries, which end at 702.
	/// </summary>
	public const int Btn_AutoLockOn_Base = 891;
	public const int Btn_AutoLockOn_Text_On = 892;
	public const int Btn_AutoLockOn_Text_Off = 893;
	public const int Guidance_Btn_R = 894;
	/// <summary>
	/// The six status icons take 895 to 900, one value each, just before the digit glyph sets.
	/// </summary>
	public const int AbnormalStatus_MoveSpeed_Up = 895;
	public const int AbnormalStatus_MoveSpeed_Down = 896;
	public const int AbnormalStatus_Poison = 897;
	public const int AbnormalStatus_Burn = 898;
	public const int AbnormalStatus_Freeze = 899;
	public const int AbnormalStatus_Paralysis = 900;
	/// <summary>
	/// The small digit sets are Blue, Red and White, ten digits each, at bases 901, 911 and 921,
	/// with digit d at base + d. For example, Value_S_Red_7 is 911 + 7 = 918.
	/// </summary>
	public const int Value_S_Blue_0 = 901;
	public const int Value_S_Blue_1 = 902;
	public const int Value_S_Blue_2 = 903;
	public const int Value_S_Blue_3 = 904;
	public const int Value_S_Blue_4 = 905;
	public const int Value_S_Blue_5 = 906;
	public const int Value_S_Blue_6 = 907;
	public const int Value_S_Blue_7 = 908;
	public const int Value_S_Blue_8 = 909;
	public const int Value_S_Blue_9 = 910;
	public const int Value_S_Red_0 = 911;
	public const int Value_S_Red_1 = 912;
	public const int Value_S_Red_2 = 913;
	public const int Value_S_Red_3 = 914;
	public const int Value_S_Red_4 = 915;
	public const int Value_S_Red_5 = 916;
	public const int Value_S_Red_6 = 917;
	public const int Value_S_Red_7 = 918;
	public const int Value_S_Red_8 = 919;
	public const int Value_S_Red_9 = 920;
	public const int Value_S_White_0 = 921;
	public const int Value_S_White_1 = 922;
	public const int Value_S_White_2 = 923;
	public const int Value_S_White_3 = 924;
	public const int Value_S_White_4 = 925;
	public const int Value_S_White_5 = 926;
	public const int Value_S_White_6 = 927;
	public const int Value_S_White_7 = 928;
	public const int Value_S_White_8 = 929;
	public const int Value_S_White_9 = 930;
	/// <summary>
	/// The extra Slash glyph takes 931, one past Value_S_White_9. That is why the large sets begin
	/// at 932 rather than 931.
	/// </summary>
	public const int Value_S_White_Slash = 931;
	/// <summary>
	/// The large sets run White, Red, Green, Blue, Purple, a different colour order from the small
	/// sets. Their bases are 932, 942, 952, 962 and 972, with digit d at base + d. For example,
	/// Value_L_Green_4 is 956.
	/// </summary>
	public const int Value_L_White_0 = 932;
	public const int Value_L_White_1 = 933;
	public const int Value_L_White_2 = 934;
	public const int Value_L_White_3 = 935;
	public const int Value_L_White_4 = 936;
	public const int Value_L_White_5 = 937;
	public const int Value_L_White_6 = 938;
	public const int Value_L_White_7 = 939;
	public const int Value_L_White_8 = 940;
	public const int Value_L_White_9 = 941;
	public const int Value_L_Red_0 = 942;
	public const int Value_L_Red_1 = 943;
	public const int Value_L_Red_2 = 944;
	public const int Value_L_Red_3 = 945;
	public const int Value_L_Red_4 = 946;
	public const int Value_L_Red_5 = 947;
	public const int Value_L_Red_6 = 948;
	public const int Value_L_Red_7 = 949;
	public const int Value_L_Red_8 = 950;
	public const int Value_L_Red_9 = 951;
	public const int Value_L_Green_0 = 952;
	public const int Value_L_Green_1 = 953;
	public const int Value_L_Green_2 = 954;
	public const int Value_L_Green_3 = 955;
	public const int Value_L_Green_4 = 956;
	public const int Value_L_Green_5 = 957;
	public const int Value_L_Green_6 = 958;
	public const int Value_L_Green_7 = 959;
	public const int Value_L_Green_8 = 960;
	public const int Value_L_Green_9 = 961;
	public const int Value_L_Blue_0 = 962;
	public const int Value_L_Blue_1 = 963;
	public const int Value_L_Blue_2 = 964;
	public const int Value_L_Blue_3 = 965;
	public const int Value_L_Blue_4 = 966;
	public const int Value_L_Blue_5 = 967;
	public const int Value_L_Blue_6 = 968;
	public const int Value_L_Blue_7 = 969;
	public const int Value_L_Blue_8 = 970;
	public const int Value_L_Blue_9 = 971;
	/// <summary>
	/// Purple is the last block. Value_L_Purple_9, at 981, is the highest identifier in the list.
	/// </summary>
	public const int Value_L_Purple_0 = 972;
	public const int Value_L_Purple_1 = 973;
	public const int Value_L_Purple_2 = 974;
	public const int Value_L_Purple_3 = 975;
	public const int Value_L_Purple_4 = 976;
	public const int Value_L_Purple_5 = 977;
	public const int Value_L_Purple_6 = 978;
	public const int Value_L_Purple_7 = 979;
	public const int Value_L_Purple_8 = 980;
	public const int Value_L_Purple_9 = 981;

	/// <summary>
	/// Equals Value_L_Purple_9 + 1, and so the count of identifiers 0 to 981. A new entry appended
	/// at the end would take 982 and raise this value to 983. Inserting anywhere earlier shifts
	/// every later value, and offsets such as 732, 72 and 14 between parallel blocks would then
	/// only survive if both blocks shift equally.
	/// </summary>
	public const int Num = 982;
}
