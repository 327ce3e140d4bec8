/// <summary>
/// アイテムのユーティリティ
/// </summary>
public class ItemUtility
{
    /// <summary>
    /// Single shared work object. Every public getter clears, refills and returns this same
    /// instance, so the next getter call overwrites any result already handed out. getItemDataWork
    /// returns this same object.
    /// </summary>
    static private ItemData s_ItemData = new ItemData();     //!< アイテム作業用

    /// <summary>
    /// These three weights only set the span of the first roll in setMapDropItemID: 90 with
    /// consumables, 60 without. The roll is then spent against the per-entry rates in the map
    /// tables. Those rates must add up to the span for every roll to yield an item; a leftover roll
    /// leaves the ID Invalid.
    /// </summary>
    public const int DROP_PARAM_EXPEND = 30;
    public const int DROP_PARAM_GLOBE = 30;
    public const int DROP_PARAM_STONE = 30;

    /// <summary>
    /// マップドロップアイテムデータの作成
    /// </summary>
    /// <param name="map_id">マップID</param>
    /// <param name="diff_type">難易度タイプ</param>
    /// <param name="val">ドロップレート加算値</param>
    /// <returns>アイテムデータ</returns>
	static public ItemData getMapDropItem(MapID map_id, DifficultyType diff_type, int val)
    {
        DBMapData map_db = DBParam.getMapData(map_id);
        // The difficulty value indexes m_DiffData directly, so it must stay within that array.
        DBMapData.DifficultyData diff_db = map_db.m_DiffData[(int)diff_type];
        ItemRank item_rank = ItemRank.Invalid;
        s_ItemData.clear();

        // Consumables are allowed on this path, and val shifts the rank of a globe, bracelet or
        // stone pick. The returned rank is the shifted one, which setItemParam later compares
        // against the item's own rank.
        item_rank = setMapDropItemID(ref s_ItemData, diff_db, val, true);
        // Returns null when no table entry caught the roll or the chosen rank window held no item.
        if(s_ItemData.getItemID() == ItemID.Invalid || item_rank == ItemRank.Invalid)
            return null;

        setItemParam(ref s_ItemData, item_rank, diff_db);

        return s_ItemData;
    }

    /// <summary>
    /// SP1ドロップアイテムデータの作成
    /// </summary>
    /// <param name="diff_type">難易度</param>
    /// <param name="result_rank">リザルトランク</param>
    /// <returns>ドロップ成立:アイテムデータ 不成立:null</returns>
	static public ItemData getDropItemSP1(DifficultyType diff_type, ResultRank result_rank)
    {
        ItemID item_id;
        s_ItemData.clear();

        // Picks uniformly among all items passing the SP1 filter; returns null when none qualify.
        item_id = getSp1ItemID();
        if(item_id == ItemID.Invalid)
            return null;

        s_ItemData.setItemID(item_id);
        // Stat points or the stone rate come from fixed weights shifted by difficulty and result
        // rank, not from map tables.
        setItemParam(ref s_ItemData, diff_type, result_rank);

        return s_ItemData;
    }

    /// <summary>
    /// SP2ドロップアイテムデータの作成
    /// </summary>
    /// <param name="diff_type">難易度</param>
    /// <param name="result_rank">リザルトランク</param>
    /// <returns>ドロップ成立:アイテムデータ 不成立:null</returns>
	static public ItemData getDropItemSP2(DifficultyType diff_type, ResultRank result_rank)
    {
        ItemID item_id;
        s_ItemData.clear();

        // Same as the SP1 path, but the candidates are only valid globes, bracelets and stones of
        // rank E1.
        item_id = getSp2ItemID();
        if(item_id == ItemID.Invalid)
            return null;

        s_ItemData.setItemID(item_id);
        setItemParam(ref s_ItemData, diff_type, result_rank);

        return s_ItemData;
    }

    /// <summary>
    /// リザルト報酬ドロップアイテムデータの作成
    /// </summary>
    /// <param name="map_id">マップID</param>
    /// <param name="diff_type">難易度タイプ</param>
    /// <param name="result_rank">リザルトランク</param>
    /// <param name="valAdd">レート補正値</param>
    /// <returns>アイテムデータ</returns>
	static public ItemData getRewardItem(MapID map_id, DifficultyType diff_type, ResultRank result_rank, int valAdd)
    {
        DBMapData map_db = DBParam.getMapData(map_id);
        DBMapData.DifficultyData diff_db = map_db.m_DiffData[(int)diff_type];

        ItemRank item_rank = ItemRank.Invalid;
        s_ItemData.clear();

        int valAdd_rand = 0;
        // The result rank shifts the drop rank: S +2, A +1, B 0, C -2, and any other rank adds
        // nothing. Example: RankS with valAdd 1 raises a rank-10 table entry to 13 before the
        // window lookup.
        switch(result_rank)
        {
        case ResultRank.RankS:
            valAdd_rand = 2;
            break;
        case ResultRank.RankA:
            valAdd_rand = 1;
            break;
        case ResultRank.RankB:
            valAdd_rand = 0;
            break;
        case ResultRank.RankC:
            valAdd_rand = -2;
            break;
        }

        valAdd_rand += valAdd;

        // Passing false skips the consumable table, so reward drops come only from the globe and
        // stone tables and the roll span drops to 60.
        item_rank = setMapDropItemID(ref s_ItemData, diff_db, valAdd_rand, false);
        if(s_ItemData.getItemID() == ItemID.Invalid || item_rank == ItemRank.Invalid)
            return null;

        setItemParam(ref s_ItemData, item_rank, diff_db);

        return s_ItemData;
    }

    /// <summary>
    /// 初クリア報酬アイテムデータの作成
    /// </summary>
    /// <returns>アイテムデータ</returns>
	static public ItemData getCongratulations1RewardItem()
    {
        ItemID item_id;
        s_ItemData.clear();

        item_id = getSp1ItemID();
        if(item_id != ItemID.Invalid)
        {
            s_ItemData.setItemID(item_id);
            setItemParamRandom(ref s_ItemData);
        }

        // Falls back to Expend_Herb when no valid item resulted, so this getter never returns
        // null.
        if(s_ItemData.isValid() == false)
        {
            s_ItemData.setItemID(ItemID.Expend_Herb);
        }
        s_ItemData.setNewFlag(true);

        return s_ItemData;
    }

    /// <summary>
    /// 2周目初クリア報酬アイテムデータの作成
    /// </summary>
    /// <returns>アイテムデータ</returns>
	static public ItemData getCongratulations2RewardItem()
    {
        ItemID item_id;
        s_ItemData.clear();

        item_id = getSp2ItemID();
        if(item_id != ItemID.Invalid)
        {
            s_ItemData.setItemID(item_id);
            setItemParamRandom(ref s_ItemData);
        }

        // Same herb fallback as the first-clear reward.
        if(s_ItemData.isValid() == false)
        {
            s_ItemData.setItemID(ItemID.Expend_Herb);
        }
        s_ItemData.setNewFlag(true);

        return s_ItemData;
    }

    /// <summary>
    /// 敵ドロップアイテムデータの作成
    /// </summary>
    /// <param name="item_id">アイテムID</param>
    /// <param name="map_id">マップID</param>
    /// <param name="diff_type">難易度タイプ</param>
    /// <returns>アイテムデータ</returns>
	static public ItemData getEnemyDropItem(ItemID item_id, MapID map_id, DifficultyType diff_type)
    {
        s_ItemData.clear();

        // The caller supplies the item; only its stats or stone rate are rolled here.
        s_ItemData.setItemID(item_id);
        switch(s_ItemData.getDB().m_ItemType)
        {
        case ItemType.GLOBE:
        case ItemType.BRACELET:
            // The level comes from the map's enemy level table for this difficulty. Each level
            // point then goes to one of four stats at random. Example: level 3 could give hp 1 and
            // def 2.
            ItemLevel item_level = getEnemyDropItemLevel_Globe(map_id, diff_type);
            byte hp_plus = 0;
            byte str_plus = 0;
            byte wis_plus = 0;
            byte def_plus = 0;
            for(int i = 0 ; i < (int)item_level ; ++i)
            {
                int roll = TelvefenUtility.RAND_BS(0, 4);
                switch(roll)
                {
                case 0: hp_plus++; break;
                case 1: str_plus++; break;
                case 2: wis_plus++; break;
                case 3: def_plus++; break;
                }
            }
            s_ItemData.setGlobeParam(hp_plus, str_plus, wis_plus, def_plus);
            break;
        case ItemType.STONE:
            // The rate falls in one of four quarter bands, chosen by the map's enemy stone table.
            float rate = getEnemyDropItemRate_Stone(map_id, diff_type);
            s_ItemData.setStoneParam(rate);
            break;
        // Consumables carry no extra parameters.
        case ItemType.EXPEND:
            break;
        }

        s_ItemData.setNewFlag(true);

        return s_ItemData;
    }

    /// <summary>
    /// 作業用アイテムデータの取得
    /// </summary>
    /// <returns>作業用アイテムデータ</returns>
	static public ItemData getItemDataWork()
    {
        return s_ItemData;
    }

    /// <summary>
    /// Spends one weighted roll across the consumable, globe and stone tables, in that order. The
    /// roll is not reset between tables, so they act as one continuous weight list. Example: with a
    /// span of 90 and consumable rates totalling 30, a roll of 42 leaves 12 for the globe entries.
    /// The first entry that drives the roll below zero decides the type and rank. The ID goes into
    /// rItemData and the rank is returned, or Invalid if nothing caught the roll.
    /// </summary>
    static private ItemRank setMapDropItemID(ref ItemData rItemData, DBMapData.DifficultyData dd, int val, bool bEnableExpend)
    {
        DBMapData.ItemDropData idd;

        ItemRank item_rank = ItemRank.Invalid;
        int all_rate = 0;
        all_rate = bEnableExpend ? (DROP_PARAM_EXPEND + DROP_PARAM_GLOBE + DROP_PARAM_STONE) : (DROP_PARAM_GLOBE + DROP_PARAM_STONE);

        ItemID item_id = ItemID.Invalid;
        int rate = TelvefenUtility.RAND_BS(0, all_rate);
        if(bEnableExpend && item_id == ItemID.Invalid)
        {
            for(int i = 0 ; i < dd.m_IDD_Expend.Length ; ++i)
            {
                idd = dd.m_IDD_Expend[i];
                rate -= idd.m_Rate;
                if(rate < 0)
                {
                    item_rank = idd.m_ItemRank;
                    int all_kind_num = DBParam.getItemKindNum(ItemType.EXPEND, item_rank);
                    // A consumable is picked uniformly among all kinds of its rank.
                    int item_roll = TelvefenUtility.RAND_BS(0, all_kind_num);
                    item_id = DBParam.getItemDataID(ItemType.EXPEND, item_rank, item_roll);
                    break;
                }
            }
        }

        if(item_id == ItemID.Invalid)
        {
            for(int i = 0 ; i < dd.m_IDD_Globe.Length ; ++i)
            {
                idd = dd.m_IDD_Globe[i];
                rate -= idd.m_Rate;
                if(rate < 0)
                {
                    // Globe and stone ranks are shifted by val and clamped to 0..20, while
                    // consumable ranks stay unshifted. Example: rank 19 with val 2 gives 21, which
                    // is clamped to 20.
                    item_rank = (ItemRank)TelvefenUtility.LIMIT_I((int)idd.m_ItemRank + val, 0, 20);
                    item_id = getGlobeItemIDFromItemRank(item_rank);
                    break;
                }
            }
        }

        if(item_id == ItemID.Invalid)
        {
            for(int i = 0 ; i < dd.m_IDD_Stone.Length ; ++i)
            {
                idd = dd.m_IDD_Stone[i];
                rate -= idd.m_Rate;
                if(rate < 0)
                {
                    item_rank = (ItemRank)TelvefenUtility.LIMIT_I((int)idd.m_ItemRank + val, 0, 20);
                    item_id = getStoneItemIDFromItemRank(item_rank);
                    break;
                }
            }
        }

        rItemData.setItemID(item_id);

        return item_rank;
    }

    /// <summary>
    /// Draws uniformly from every globe and bracelet kind in a window of ranks ending at item_rank.
    /// The window starts at item_rank - 2, clamped to 0..14, so rank 20 covers ranks 14..20 and
    /// rank 1 covers 0..1. The first pass totals the kinds. The second walks rank by rank, globes
    /// before bracelets, subtracting each count until the roll fits.
    /// </summary>
    static private ItemID getGlobeItemIDFromItemRank(ItemRank item_rank)
    {
        ItemID item_id = ItemID.Invalid;
        ItemRank start = (ItemRank)TelvefenUtility.LIMIT_I((int)item_rank - 2, 0, 14);
        int count_max = (int)item_rank - (int)start + 1;
        int total_num = 0;
        for(int i = 0 ; i < count_max ; ++i)
        {
            ItemRank fetch_rank = (ItemRank)((int)start + i);
            total_num += DBParam.getItemKindNum(ItemType.GLOBE, fetch_rank);
            total_num += DBParam.getItemKindNum(ItemType.BRACELET, fetch_rank);
        }
        // If the window holds no kinds, no check can pass for a non-negative roll and the result
        // stays Invalid.
        int roll = TelvefenUtility.RAND_BS(0, total_num);

        for(int i = 0 ; i < count_max ; ++i)
        {
            ItemRank fetch_rank = (ItemRank)((int)start + i);
            int num = 0;
            num = DBParam.getItemKindNum(ItemType.GLOBE, fetch_rank);
            if(roll < num)
            {
                item_id = DBParam.getItemDataID(ItemType.GLOBE, fetch_rank, roll);
                break;
            }
            roll -= num;

            num = DBParam.getItemKindNum(ItemType.BRACELET, fetch_rank);
            if(roll < num)
            {
                item_id = DBParam.getItemDataID(ItemType.BRACELET, fetch_rank, roll);
                break;
            }
            roll -= num;
        }

        return item_id;
    }

    /// <summary>
    /// Same draw for stones, over a window starting at item_rank - 3 clamped to 0..14: rank 10
    /// covers 7..10 and rank 20 covers 14..20.
    /// </summary>
    static private ItemID getStoneItemIDFromItemRank(ItemRank item_rank)
    {
        ItemID item_id = ItemID.Invalid;
        ItemRank start = (ItemRank)TelvefenUtility.LIMIT_I((int)item_rank - 3, 0, 14);
        int count_max = (int)item_rank - (int)start + 1;
        int total_num = 0;
        for(int i = 0 ; i < count_max ; ++i)
        {
            ItemRank fetch_rank = (ItemRank)((int)start + i);
            total_num += DBParam.getItemKindNum(ItemType.STONE, fetch_rank);
        }
        int roll = TelvefenUtility.RAND_BS(0, total_num);

        for(int i = 0 ; i < count_max ; ++i)
        {
            ItemRank fetch_rank = (ItemRank)((int)start + i);
            int num = 0;
            num = DBParam.getItemKindNum(ItemType.STONE, fetch_rank);
            if(roll < num)
            {
                item_id = DBParam.getItemDataID(ItemType.STONE, fetch_rank, roll);
                break;
            }
            roll -= num;
        }

        return item_id;
    }

    /// <summary>
    /// diff is how many ranks the item sits below the drop rank, clamped to 0..2, and it selects a
    /// row of m_MapLevelRate_Globe. A roll over 100 walks that row's weights to a column. The level
    /// is that column plus an offset for the row (0, 2 or 3). Example: drop rank 12 and item rank
    /// 10 give diff 2, and a roll landing in column 1 yields level 4. A roll that no column catches
    /// keeps column 0. Non-globe items and missing records return ItemLevel.None.
    /// </summary>
    static private ItemLevel getMapDropItemLevel_Globe(ItemID item_id, ItemRank rank, DBMapData.DifficultyData dd)
    {
        ItemLevel item_level = ItemLevel.None;

        DBItemData item_data = DBParam.getItemData(item_id);
        if(item_data != null)
        {
            if(item_data.m_ItemType == ItemType.GLOBE || item_data.m_ItemType == ItemType.BRACELET)
            {
                int index = 0;
                int rateTotal = 100;
                int diff = TelvefenUtility.LIMIT_I((int)rank - (int)item_data.m_ItemRank, 0, 2);
                int roll = TelvefenUtility.RAND_BS(0, rateTotal);
                for(int idx = 0 ; idx < dd.m_MapLevelRate_Globe.GetLength(1) ; ++idx)
                {
                    roll -= dd.m_MapLevelRate_Globe[diff, idx];
                    if(roll < 0)
                    {
                        index = idx;
                        break;
                    }
                }

                switch(diff)
                {
                case 0:
                    item_level = (ItemLevel)(index);
                    break;
                case 1:
                    item_level = (ItemLevel)(index + 2);
                    break;
                case 2:
                    item_level = (ItemLevel)(index + 3);
                    break;
                }
            }
        }

        return item_level;
    }

    /// <summary>
    /// Stones drawn further below the drop rank get higher rates. Each rank of difference, clamped
    /// to 0..3, moves the rate up one quarter band, so diff 2 gives a rate between 0.5 and 0.75.
    /// Other items return 0.
    /// </summary>
    static private float getMapDropItemRate_Stone(ItemID item_id, ItemRank rank, DBMapData.DifficultyData dd)
    {
        float rate = 0.0f;

        DBItemData item_data = DBParam.getItemData(item_id);
        if(item_data != null)
        {
            if(item_data.m_ItemType == ItemType.STONE)
            {
                int diff = TelvefenUtility.LIMIT_I((int)rank - (int)item_data.m_ItemRank, 0, 3);
                switch(diff)
                {
                case 0:
                    rate = TelvefenUtility.RAND_F_MM(0.0f, 0.25f);
                    break;
                case 1:
                    rate = TelvefenUtility.RAND_F_MM(0.25f, 0.5f);
                    break;
                case 2:
                    rate = TelvefenUtility.RAND_F_MM(0.5f, 0.75f);
                    break;
                case 3:
                    rate = TelvefenUtility.RAND_F_MM(0.75f, 1.0f);
                    break;
                }
            }
        }

        return rate;
    }

    /// <summary>
    /// A roll over 100 walks the enemy level weights, and the index of the entry that takes it
    /// below zero becomes the level. ItemLevel.None remains if the weights never do.
    /// </summary>
    static private ItemLevel getEnemyDropItemLevel_Globe(MapID map_id, DifficultyType diff_type)
    {
        ItemLevel item_level = ItemLevel.None;

        int roll = TelvefenUtility.RAND_BS(0, 100);
        DBMapData map_db = DBParam.getMapData(map_id);
        DBMapData.DifficultyData diff_db = map_db.m_DiffData[(int)diff_type];
        for(int i = 0 ; i < diff_db.m_EnemyLevelRate_Globe.Length ; ++i)
        {
            roll -= diff_db.m_EnemyLevelRate_Globe[i];
            if(roll < 0)
            {
                item_level = (ItemLevel)i;
                break;
            }
        }

        return item_level;
    }

    /// <summary>
    /// Same walk over the stone weights, picking one of four quarter bands of rate. If the weights
    /// never catch the roll, index stays 0 and the lowest band is used; an index of 4 or more
    /// leaves the rate at 0.
    /// </summary>
    static private float getEnemyDropItemRate_Stone(MapID map_id, DifficultyType diff_type)
    {
        float rate = 0.0f;
        int index = 0;

        int roll = TelvefenUtility.RAND_BS(0, 100);
        DBMapData map_db = DBParam.getMapData(map_id);
        DBMapData.DifficultyData diff_db = map_db.m_DiffData[(int)diff_type];
        for(int i = 0 ; i < diff_db.m_EnemyLevelRate_Stone.Length ; ++i)
        {
            roll -= diff_db.m_EnemyLevelRate_Stone[i];
            if(roll < 0)
            {
                index = i;
                break;
            }
        }

        switch(index)
        {
        case 0:
            rate = TelvefenUtility.RAND_F_MM(0.0f, 0.25f);
            break;
        case 1:
            rate = TelvefenUtility.RAND_F_MM(0.25f, 0.5f);
            break;
        case 2:
            rate = TelvefenUtility.RAND_F_MM(0.5f, 0.75f);
            break;
        case 3:
            rate = TelvefenUtility.RAND_F_MM(0.75f, 1.0f);
            break;
        }

        return rate;
    }

    /// <summary>
    /// Fills the stats or stone rate of a map or reward drop from the map's tables, using the rank
    /// returned by setMapDropItemID. Consumables only get the new flag.
    /// </summary>
    static private void setItemParam(ref ItemData rItemData, ItemRank item_rank, DBMapData.DifficultyData dd)
    {
        ItemID item_id = rItemData.getItemID();
        switch(rItemData.getDB().m_ItemType)
        {
        case ItemType.GLOBE:
        case ItemType.BRACELET:
            TelvefenUtility.RAND_MM(0, 3);
            ItemLevel item_level = getMapDropItemLevel_Globe(item_id, item_rank, dd);
            byte hp_plus = 0;
            byte str_plus = 0;
            byte wis_plus = 0;
            byte def_plus = 0;
            // One point per level, each given to hp, str, wis or def by a four-way roll.
            for(int i = 0 ; i < (int)item_level ; ++i)
            {
                int roll = TelvefenUtility.RAND_BS(0, 4);
                switch(roll)
                {
                case 0: hp_plus++; break;
                case 1: str_plus++; break;
                case 2: wis_plus++; break;
                case 3: def_plus++; break;
                }
            }
            s_ItemData.setGlobeParam(hp_plus, str_plus, wis_plus, def_plus);
            break;
        case ItemType.STONE:
            float rate = getMapDropItemRate_Stone(item_id, item_rank, dd);
            rItemData.setStoneParam(rate);
            break;
        case ItemType.EXPEND:
            break;
        }

        rItemData.setNewFlag(true);
    }

    /// <summary>
    /// Fills the stats or stone rate of an SP drop from fixed weights, ignoring map tables.
    /// ResultRank.Invalid skips the result adjustment.
    /// </summary>
    static private void setItemParam(ref ItemData rItemData, DifficultyType diff_type, ResultRank result_rank)
    {
        ItemID item_id = rItemData.getItemID();
        switch(rItemData.getDB().m_ItemType)
        {
        case ItemType.GLOBE:
        case ItemType.BRACELET:
            // Base percent weights for levels P1..P5 on Normal. Hard adds 10, 5, 3, 2 and 1,
            // giving 35, 20, 12, 7 and 2. Difficulty values other than Hard keep the Normal
            // weights.
            int item_level_roll1 = 25;
            int item_level_roll2 = 15;
            int item_level_roll3 = 9;
            int item_level_roll4 = 5;
            int item_level_roll5 = 1;
            switch(diff_type)
            {
            case DifficultyType.Hard:
                item_level_roll1 += 10;
                item_level_roll2 += 5;
                item_level_roll3 += 3;
                item_level_roll4 += 2;
                item_level_roll5 += 1;
                break;
            case DifficultyType.Normal:
                break;
            }

            if(result_rank != ResultRank.Invalid)
            {
                // Each result rank adds the same amount to all five weights, so S raises and D
                // lowers the chance of every level at once.
                int val = 0;
                switch(result_rank)
                {
                case ResultRank.RankS:
                    val = 2;
                    break;
                case ResultRank.RankA:
                    val = 1;
                    break;
                case ResultRank.RankB:
                    val = 0;
                    break;
                case ResultRank.RankC:
                    val = -1;
                    break;
                case ResultRank.RankD:
                    val = -2;
                    break;
                }

                item_level_roll1 += val;
                item_level_roll2 += val;
                item_level_roll3 += val;
                item_level_roll4 += val;
                item_level_roll5 += val;
            }

            // The weights become cumulative thresholds, built from the rarest level up. On Normal
            // with no result shift: P5 below 1, P4 below 6, P3 below 15, P2 below 30, P1 below 55,
            // otherwise None. With RankS the thresholds become 3, 10, 21, 38 and 65. On Normal
            // with RankD the P5 weight is -1, so P5 cannot occur.
            item_level_roll1 = item_level_roll1 + item_level_roll2 + item_level_roll3 + item_level_roll4 + item_level_roll5;
            item_level_roll2 = item_level_roll2 + item_level_roll3 + item_level_roll4 + item_level_roll5;
            item_level_roll3 = item_level_roll3 + item_level_roll4 + item_level_roll5;
            item_level_roll4 = item_level_roll4 + item_level_roll5;

            int roll = TelvefenUtility.RAND_BS(0, 100);
            ItemLevel item_level = ItemLevel.None;
            if(roll < item_level_roll5)
            {
                item_level = ItemLevel.P5;
            }
            else if(roll < item_level_roll4)
            {
                item_level = ItemLevel.P4;
            }
            else if(roll < item_level_roll3)
            {
                item_level = ItemLevel.P3;
            }
            else if(roll < item_level_roll2)
            {
                item_level = ItemLevel.P2;
            }
            else if(roll < item_level_roll1)
            {
                item_level = ItemLevel.P1;
            }
            else
            {
                item_level = ItemLevel.None;
            }
            byte hp_plus = 0;
            byte str_plus = 0;
            byte wis_plus = 0;
            byte def_plus = 0;
            for(int i = 0 ; i < (int)item_level ; ++i)
            {
                int roll1 = TelvefenUtility.RAND_BS(0, 4);
                switch(roll1)
                {
                case 0: hp_plus++; break;
                case 1: str_plus++; break;
                case 2: wis_plus++; break;
                case 3: def_plus++; break;
                }
            }
            s_ItemData.setGlobeParam(hp_plus, str_plus, wis_plus, def_plus);
            break;
        case ItemType.STONE:
            // Stone weights for the top three quarter bands are 28, 12 and 5 on Normal, or 42, 20
            // and 10 on Hard. The remaining chance falls to the 0..0.25 band.
            int rate_roll1 = 28;
            int rate_roll2 = 12;
            int rate_roll3 = 5;
            switch(diff_type)
            {
            case DifficultyType.Hard:
                rate_roll1 += 14;
                rate_roll2 += 8;
                rate_roll3 += 5;
                break;
            case DifficultyType.Normal:
                break;
            }

            if(result_rank != ResultRank.Invalid)
            {
                int val = 0;
                switch(result_rank)
                {
                case ResultRank.RankS:
                    val = 5;
                    break;
                case ResultRank.RankA:
                    val = 2;
                    break;
                case ResultRank.RankB:
                    val = 0;
                    break;
                case ResultRank.RankC:
                    val = -2;
                    break;
                case ResultRank.RankD:
                    val = -5;
                    break;
                }

                rate_roll1 += val;
                rate_roll2 += val;
                rate_roll3 += val;
            }

            // The weights become cumulative from the top band. On Normal: 0.75..1.0 below 5,
            // 0.5..0.75 below 17, 0.25..0.5 below 45, else 0..0.25. On Normal with RankD the top
            // weight is 0, so that band cannot occur.
            rate_roll1 = rate_roll1 + rate_roll2 + rate_roll3;
            rate_roll2 = rate_roll2 + rate_roll3;

            int roll2 = TelvefenUtility.RAND_BS(0, 100);
            float rate;
            if(roll2 < rate_roll3)
            {
                rate = TelvefenUtility.RAND_F_BS(0.75f, 0.25f);
            }
            else if(roll2 < rate_roll2)
            {
                rate = TelvefenUtility.RAND_F_BS(0.5f, 0.25f);
            }
            else if(roll2 < rate_roll1)
            {
                rate = TelvefenUtility.RAND_F_BS(0.25f, 0.25f);
            }
            else
            {
                rate = TelvefenUtility.RAND_F_BS(0.0f, 0.25f);
            }
            rItemData.setStoneParam(rate);
            break;
        case ItemType.EXPEND:
            break;
        }

        rItemData.setNewFlag(true);
    }

    /// <summary>
    /// Used for first-clear rewards. Globes and bracelets get a count of stat points rolled from
    /// RAND_BS(0, 6), spread at random; stones get a rate anywhere in 0..1; other types get
    /// nothing. Results go to s_ItemData, which is the object both callers pass.
    /// </summary>
    static private void setItemParamRandom(ref ItemData rItemData)
    {
        DBItemData item_data = rItemData.getDB();
        switch(item_data.m_ItemType)
        {
        case ItemType.GLOBE:
        case ItemType.BRACELET:
            byte hp_plus = 0;
            byte str_plus = 0;
            byte wis_plus = 0;
            byte def_plus = 0;
            int num = TelvefenUtility.RAND_BS(0, 6);
            for(int i = 0 ; i < num ; ++i)
            {
                int roll = TelvefenUtility.RAND_BS(0, 4);
                switch(roll)
                {
                case 0: hp_plus++; break;
                case 1: str_plus++; break;
                case 2: wis_plus++; break;
                case 3: def_plus++; break;
                }
            }
            s_ItemData.setGlobeParam(hp_plus, str_plus, wis_plus, def_plus);
            break;
        case ItemType.STONE:
            float rate = TelvefenUtility.RAND_F_MM(0.0f, 1.0f);
            s_ItemData.setStoneParam(rate);
            break;
        }
    }

    /// <summary>
    /// Two passes give a uniform pick: the first counts the IDs passing the SP1 filter, and the
    /// second returns the one at the rolled index. With no candidates the second pass finds nothing
    /// and the result is Invalid.
    /// </summary>
    static private ItemID getSp1ItemID()
    {
        int num = 0;
        int index;
        //total count
        for(int i = 0 ; i < (int)ItemID.Num ; ++i)
        {
            if(getSp1ItemID((ItemID)i))
                num++;
        }
        index = TelvefenUtility.RAND_BS(0, num);

        //access
        ItemID item_id;
        for(int i = 0 ; i < (int)ItemID.Num ; ++i)
        {
            item_id = (ItemID)i;
            if(getSp1ItemID((ItemID)i))
            {
                if(index == 0)
                {
                    return item_id;
                }
                index--;
            }
        }

        return ItemID.Invalid;
    }

    /// <summary>
    /// Same two-pass pick as getSp1ItemID, using the SP2 filter.
    /// </summary>
    static private ItemID getSp2ItemID()
    {
        int num = 0;
        int index;
        //total count
        for(int i = 0 ; i < (int)ItemID.Num ; ++i)
        {
            if(getSp2ItemID((ItemID)i))
                num++;
        }
        index = TelvefenUtility.RAND_BS(0, num);

        //access
        ItemID item_id;
        for(int i = 0 ; i < (int)ItemID.Num ; ++i)
        {
            item_id = (ItemID)i;
            if(getSp2ItemID((ItemID)i))
            {
                if(index == 0)
                {
                    return item_id;
                }
                index--;
            }
        }

        return ItemID.Invalid;
    }

    /// <summary>
    /// Overload that tests one ID: it passes only if valid, a globe, bracelet or stone, and of rank
    /// 15 through 26.
    /// </summary>
    static private bool getSp1ItemID(ItemID item_id)
    {
        DBItemData item_data = DBParam.getItemData(item_id);
        if(item_data.m_bValid)
        {
            if(item_data.m_ItemType == ItemType.GLOBE ||
               item_data.m_ItemType == ItemType.BRACELET ||
               item_data.m_ItemType == ItemType.STONE)
            {
                if((int)item_data.m_ItemRank >= 15
                    && (int)item_data.m_ItemRank <= 26
                    && item_id != ItemID.Globe_SP_EvilKnuckle)    //最高位錬金アイテムを除外
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as the SP1 filter, but it accepts rank E1 only.
    /// </summary>
    static private bool getSp2ItemID(ItemID item_id)
    {
        DBItemData item_data = DBParam.getItemData(item_id);
        if(item_data.m_bValid)
        {
            if(item_data.m_ItemType == ItemType.GLOBE ||
               item_data.m_ItemType == ItemType.BRACELET ||
               item_data.m_ItemType == ItemType.STONE)
            {
                if(item_data.m_ItemRank == ItemRank.E1)
                {
                    return true;
                }
            }
        }
        return false;
    }

}
