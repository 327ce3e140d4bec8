#!/usr/bin/env python3
"""Writes the game's data files, in their plainest working form, into Application/:
  res/raw/database/db_{font_data_16,se_data,bgm_data,object_data,item_data,skill_data,
      sprite_data,anim_data,map_data,shop_data}.idb
  res/raw/database/{en,jp}/db_{font_data_22,text,item_text,sp_status_data,skill_text}.idb
  res/raw/database/map/{map_stage,map_home}.idb  (30 x 17 chips), map_arena.idb  (48 x 44 chips)
  blank one-colour PNGs in res/drawable/ and res/system/ for every picture the game loads.
Enum names are read from src/ so that every index the code looks up has a record.
Run from anywhere: python3 tools/make_data.py   (standard library only)."""
import os, re, struct, zlib

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SRC, APP = os.path.join(ROOT, 'src'), os.path.join(ROOT, 'Application')
DB = os.path.join(APP, 'res/raw/database')

# ---------------------------------------------------------------- helpers
def read(f):
    return open(os.path.join(SRC, f), encoding='utf-8', errors='replace').read()

def enum(f, name):
    """Member names of enum `name` in order, without Invalid and from Num on."""
    body = re.search(r'enum\s+%s\s*\{(.*?)\}' % name, read(f), re.S).group(1)
    body = re.sub(r'//[^\n]*', '', body)
    names = [p.split('=')[0].strip() for p in body.split(',')]
    names = [n for n in names if n and n.lower() != 'invalid']
    ends = [k for k, n in enumerate(names) if n.lower() == 'num']
    return names[:ends[0]] if ends else names

SPRITES = [n for n, v in sorted(((n, int(v)) for n, v in re.findall(
    r'const int (\w+) = (\d+);', read('SpriteDataID.cs')) if n != 'Num'), key=lambda x: x[1])]
SPR = {n: i for i, n in enumerate(SPRITES)}

def words(name):  # "StageName_S1A1" -> "Stage Name S1A1"
    return re.sub(r'(?<=[a-z])(?=[A-Z0-9])', ' ', name.replace('_', ' ')).strip()

class Strings:  # string area: NUL-terminated UTF-8, offset 0 is ""
    def __init__(self): self.data, self.at = bytearray(b'\0'), {'': 0}
    def __call__(self, s):
        if s not in self.at:
            self.at[s] = len(self.data); self.data += s.encode('utf-8') + b'\0'
        return self.at[s]

def write_idb(path, size, records, strs=None, tables=None):
    """tables: list of (recordSize, [record bytes]); default one table."""
    tables = tables or [(size, records)]
    out = struct.pack('<4I', 0x42444E49, 1, len(tables), 0)
    out += b''.join(struct.pack('<2I', s, len(r)) for s, r in tables)
    for s, recs in tables:
        assert all(len(r) == s for r in recs), path
        out += b''.join(recs)
    out += bytes((strs or Strings()).data)
    path = os.path.join(DB, path); os.makedirs(os.path.dirname(path), exist_ok=True)
    open(path, 'wb').write(out)

def write_png(rel, w, h, rgb=(128, 128, 128)):
    chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d))
    raw = (b'\0' + bytes(rgb) * w) * h
    png = b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>2I5B', w, h, 8, 2, 0, 0, 0)) \
        + chunk(b'IDAT', zlib.compress(raw, 9)) + chunk(b'IEND', b'')
    path = os.path.join(APP, rel); os.makedirs(os.path.dirname(path), exist_ok=True)
    open(path, 'wb').write(png)

LANGS = ('en', 'jp')
SE, BGM = enum('appDefine.cs', 'SeID'), enum('enum.h.cs', 'BgmID')
TEXT, SPST = enum('appDefine.cs', 'TextID'), enum('appDefine.cs', 'SpStatusType')
ITEMS, SKILLS = enum('enum.h.cs', 'ItemID'), enum('appDefine.cs', 'SkillID')
MAPS, SHOPS = enum('enum.h.cs', 'MapID'), enum('appDefine.cs', 'ShopLineupID')
LIST = {n: i for i, n in enumerate(enum('appDefine.cs', 'SpriteListID'))}
TYPE = {n: i for i, n in enumerate(enum('enum.h.cs', 'ItemType'))}

# ---------------------------------------------------------------- sound and music
s = Strings()  # 13 menu sounds in System (16 slots), the rest in Main (32 slots)
write_idb('db_se_data.idb', 12, [struct.pack('<4hf', s(n), s('/Application/sound/se/%s.wav' % n),
          0 if i < SE.index('damage_01') else 1, 2, 1.0) for i, n in enumerate(SE)], s)
s = Strings()
write_idb('db_bgm_data.idb', 8, [struct.pack('<2hf', s(n), s('/Application/sound/bgm/%s.mp3' % n), 1.0)
          for n in BGM], s)

# ---------------------------------------------------------------- texts
FMT = {  # texts the code passes to string.Format carry their {0}
    'GetRewardItem': 'You got {0}.', 'NotGetRewardItem': 'No room for {0}.',
    'UnlockStage': '{0} is now open.', 'UnlockHardMode': 'Hard mode of {0} is now open.',
    'FileDeleteConfirm': 'Delete File {0}?', 'FileDeleteNotice': 'File {0} was deleted.',
    'SaveError_': 'Could not save. ({0})', 'SaveError_WantFreeCapacity': 'Not enough free space. ({0})',
    'LoadError_': 'Could not load. ({0})', 'LoadError_NewGame': 'Starting a new game. ({0})',
    'LoadError_ConfigReset': 'Settings were reset. ({0})'}
PLAIN = {'StageClearWord_1': 'Stage Clear!', 'StageClearWord_2': 'Well done!', 'PushStart': 'Press Start',
         'WeaponNum': 'Orbs', 'StoneNum': 'Stones', 'WantMoney': 'Not enough money.',
         'WantItemSpaceBuy': 'No room for more items.', 'WantItemSpaceUnequip': 'That item is equipped.',
         'DoNotHave': 'You have none to sell.', 'WantGameRestart': 'Restart the game to use the new language.',
         'StageName_EX1': 'Extra Stage', 'Gallery_Info_Locked': 'Locked'}
def text(n):
    m = re.match(r'StageName_S(\d)A(\d)$|StageName_SP(\d)$', n)
    if n in FMT or n in PLAIN: return FMT.get(n) or PLAIN[n]
    if m: return 'Stage %s-%s' % m.group(1, 2) if m.group(1) else 'Special Stage %s' % m.group(3)
    return words(n)
TEXTS = [text(n) for n in TEXT]
SPTEXT = ['No effect'] + [words(n) + ' +{0}' for n in SPST[1:]]  # formatted with the value

# ---------------------------------------------------------------- items (211)
STONE_SP = {'HpPlus': 'AddHp', 'HpBoost': 'AddHp', 'MpPlus': 'AddMp', 'MpBoost': 'AddMp',
            'HpRecovery': 'HpRecovery', 'MpRecovery': 'MpRecovery', 'HpRecoveryWait': 'HpRecoveryWait',
            'AddMoveRate': 'AddMoveRate', 'AddDashRate': 'AddDashRate', 'AddInt': 'AddInt',
            'SkillBoost': None, 'AddCoinDropRate': 'AddCoinRate', 'AddItemDropRate': 'AddItemDropRate',
            'Gambler': 'AddDmgRndRate', 'AntiPoison': 'AntiPoison', 'AntiSlow': 'AntiSlow',
            'AntiParalysis': 'AntiParalysis', 'AntiBurn': 'AntiBurn', 'AntiFreeze': 'AntiFreeze',
            'InvAbnormalStatus': 'InvAbnormalStatus', 'AddManaRate': 'AddManaRate',
            'ReduceDamage': 'ReduceDamage', 'ReduceUseMp': 'ReduceUseMp',
            'AdrenalineRush': 'AdrenalineRush', 'FieldOfGrass': 'AddDropHerbRate'}
EXPEND = {'Herb': (50, 0, 0, 0), 'Potion': (150, 0, 0, 1), 'Ether': (0, 100, 0, 1),
          'Carrot': (30, 30, 0, 0), 'Panacea': (0, 0, 1, 2), 'Elixir': (999, 999, 1, 4)}
def grimoire_item(skill):  # skill s -> Grimoire item: 15 item slots per element, 9 used
    return ITEMS.index('Grimoire_MagicRay_Lv1') + skill // 9 * 15 + skill % 9

def item(i, n):
    kind = n.split('_')[0].upper()
    j = i - min(k for k, m in enumerate(ITEMS) if m.split('_')[0].upper() == kind)  # index in its type
    valid = not re.search(r'(SP|EX)_\d+$|^(Stone|Expend|Grimoire)_\d+$', n)
    p1, p2, p3 = [0] * 4, [-1, 0], [0] * 5
    if kind in ('GLOBE', 'BRACELET'):
        rank = 27 if '_EX_' in n else 21 + (j - 20) % 6 if j >= 20 else j
        spr, price = SPR['ItemIcon_%s_01' % kind.title()] + j % 16, 100 * (rank + 1)
        anim = (18 if kind == 'GLOBE' else 34) + j % 16
        p1, p3 = [10, 1 + rank // 10, 10 + 2 * rank, 1], [100, 100, 100, 100, 5]
    elif kind == 'STONE':
        key = re.sub(r'^Stone_|(A|B)?(_G\d)?$', '', n)
        sp = STONE_SP.get(key) or ('SkillBoostG' + n[-1] if 'SkillBoost' in n else 'AddHp')
        rank, spr, anim, price = j % 15, SPR['ItemIcon_Stone_01'] + j % 18, 50 + j % 18, 200 + 50 * (j % 15)
        p1, p3 = [20, 0, 0, 0], [SPST.index(sp), 5, 20, 5, 0]
    elif kind == 'EXPEND':
        hp, mp, cure, rank = EXPEND.get(n[7:], (50, 0, 0, 0))
        spr, anim, price = SPR['ItemIcon_Expend_Herb'] + j % 6, 68 + j % 6, 30 + hp // 5 + mp // 5
        p3 = [hp, mp, cure, 0, 0]
    else:  # GRIMOIRE: 15 per element, 3 levels
        elem, lv = j // 15, j % 3
        spr = SPR['ItemIcon_Grimoire_Element%s_1' % ['None', 'Fire', 'Ice', 'Thunder'][elem]] + lv
        rank, anim, price, p1 = 0, 18, 500 * (lv + 1), [lv + 1, 0, 0, 0]
    return struct.pack('<bBbb3h4B2b5h', 1 if valid else 0, i % 200, TYPE[kind], rank, spr, anim, price,
                       *p1, *p2, *p3)
ITEM_INFO = {'GLOBE': 'A magic orb.', 'BRACELET': 'A magic bracelet.', 'STONE': 'A charm stone.',
             'EXPEND': 'Restores {0} HP and {1} MP.', 'GRIMOIRE': 'Teaches a skill.'}
write_idb('db_item_data.idb', 26, [item(i, n) for i, n in enumerate(ITEMS)])

# ---------------------------------------------------------------- skills (36)
ELEM = ['None', 'Fire', 'Ice', 'Thunder']
def skill_obj(s):  # skill bullets are objects 20-64 (Lightning, a charge skill, takes obj..obj+3), so
    return 20 + s if s < 33 else 53 + (s - 33) * 4   # IceWall 44-46 puts its walls at 74-76 (id + 30)
def skill(s, n):
    lv, kind = s % 3, n.split('_')[0]
    inp = {'Lightning': 2, 'ThunderShock': 3}.get(kind, 0)          # One / Charge / Hold
    param = {'Satellite': [3, 10, 0, 0], 'Lightning': [1, 2, 3, 4]}.get(kind, [0] * 4)
    icon = SPR['SkillIcon_Element%s_01' % ELEM[s // 9]] + (s % 9) // 3
    return struct.pack('<3h6Bf4b', grimoire_item(s), skill_obj(s), icon, lv + 1, 10 + 5 * lv, inp, 0, 0, 0,
                       0.5 if inp == 3 else 0.3, *param)
write_idb('db_skill_data.idb', 20, [skill(s, n) for s, n in enumerate(SKILLS)])

# ---------------------------------------------------------------- per-language tables
# glyphs: printable ASCII, the full-width space, and ＄ ～ ＋ １-５ that the code itself writes
CHARS = set(range(32, 127)) | {12288, 0xFF04, 0xFF5E, 0xFF0B} | set(range(0xFF11, 0xFF16))
for t in TEXTS + SPTEXT + [words(n) for n in ITEMS + SKILLS] + list(ITEM_INFO.values()):
    CHARS |= {ord(c) for c in t}
GLYPHS = sorted(CHARS)
for lang in LANGS:  # the same English records in both folders
    write_idb(lang + '/db_font_data_22.idb', 12, [struct.pack('<3H2b4B', c, i % 32 * 24, i // 32 * 24, 0, 0,
              12 if c <= 0xFF else 24, 24, 12 if c <= 0xFF else 24, 24) for i, c in enumerate(GLYPHS)])
    s = Strings(); write_idb(lang + '/db_text.idb', 4, [struct.pack('<i', s(t)) for t in TEXTS], s)
    s = Strings(); write_idb(lang + '/db_sp_status_data.idb', 4, [struct.pack('<i', s(t)) for t in SPTEXT], s)
    s = Strings(); write_idb(lang + '/db_item_text.idb', 4, [struct.pack('<2h', s(words(n)),
                             s(ITEM_INFO[n.split('_')[0].upper()])) for n in ITEMS], s)
    s = Strings(); write_idb(lang + '/db_skill_text.idb', 8, [struct.pack('<3h2x', s(words(n)),
                             s('Element: ' + ELEM[i // 9]), s('Level %d' % (i % 3 + 1)))
                             for i, n in enumerate(SKILLS)], s)
write_idb('db_font_data_16.idb', 12, [])

# ---------------------------------------------------------------- sprites (982)
# (first sprite name, list, width, height); a sprite takes the last row at or before it.
# Rects start at 0,0 of the list's texture; every texture below is big enough for its rects.
SPRITE_TABLE = """\
System_White System_ScreenFilter_All 8 8 | System_White_Interface Main_Interface_1 8 8
System_Pause System_SystemPause 256 64 | System_NowLoading_Text System_NowLoading 128 32
System_NowLoading_Ball System_NowLoading 16 16 | Event_001 Main_ScriptEngine 960 544
COMMON_SHADOW Main_Shadow 32 16 | PLAYER_EMIL_D_WAIT_1 Main_Object 32 48
BULLET_FIRE_BALL_1_01 Main_Object 32 32 | ENEMY_SLIME_01_D_WAIT_1 Main_Object 48 48
ENEMY_GOLEM_01_D_WAIT_1 Main_Object 64 64 | ENEMY_GENERATOR_01_D_WAIT_1 Main_Object 48 48
MapObject_Barrel_01_01 Main_Object 32 32 | EFFECT_SMOKE_01 Main_ObjectAdd 64 64
CommonPanel_A_UL Main_Interface_1 16 16 | TitleBgLine Main_Interface_1 960 32
CommonBg Main_Interface_1 960 544 | SysScr_UpperBarBg Main_Interface_1 960 64
SysScr_Btn_Return Main_Interface_1 64 32 | Title_Logo_Publisher Main_Publisher 512 256
Title_Logo_Title Main_Title 512 256 | Title_Menu_Config Main_Interface_1 256 32
StageSelect_Image_S1 Main_Interface_1 256 144 | StageSelect_Stage_Normal Main_Interface_1 128 32
Guidance_Hp_GaugeBg Main_Interface_1 128 16 | Guidance_Btn_DirKey Main_Interface_1 64 64
LimitTime_0 Main_Interface_1 24 32 | MsgWnd_SkipIcon_01 Main_Interface_1 32 32
MsgWnd_Face_Emil_Normal Main_Interface_1 128 128 | PauseMenu_Text_Return Main_Interface_1 256 32
Result_Title_PhaseResult Main_Interface_1 512 64 | Result_Item_ClearTime Main_Interface_1 192 32
Result_TreasureBox_01 Main_Interface_1 64 64 | Result_Effect_LightBall System_ObjectAdd_High_2 64 64
Congratulations_Bg System_Congratulations_1 960 544 | Congratulations_Text_1 System_Congratulations_2 512 64
Gallery_Menu_Locked Main_Title 192 108 | Gallery_Detail_SplashScreen_01 System_Congratulations_2 960 544
Tutorial_Chara System_Interface_High_1 256 256 | Tutorial_Event_001 Main_ScriptEngine 960 544
IconValue_01 Main_Interface_1 32 32 | Balloon_Base Main_ObjectHigh2 32 32
Btn_AutoLockOn_Base Main_Interface_1 64 32 | Value_S_Blue_0 Main_Interface_1 16 24"""
SPRITE_GROUPS = [(f, l, int(w), int(h)) for row in SPRITE_TABLE.replace('|', '\n').splitlines()
                 for f, l, w, h in [row.split()]]
def sprite(i, n):
    g = max((SPR[f], l, w, h) for f, l, w, h in SPRITE_GROUPS if SPR[f] <= i)
    obj = g[1].startswith('Main_Object') or g[1] == 'Main_Shadow'
    return struct.pack('<hbb8h', s(n), LIST[g[1]], 0, 0, 0, g[2], g[3], g[2], g[3],
                       -g[2] // 2 if obj else 0, -g[3] // 2 if obj else 0)
s = Strings(); write_idb('db_sprite_data.idb', 20, [sprite(i, n) for i, n in enumerate(SPRITES)], s)

# ---------------------------------------------------------------- animations (273)
# ids from the code: 0-9 player (wait D,L,R,U; walk; surprise; finish), 10-17 npc, 18-73 dropped items
# (item data), 100-108 coins and mana, 109-248 enemies, 249 generator, 250-253 crystals,
# 254-265 map objects (262-273), 266 skip icon, 267-268 result chests, 269-272 lock icons U,D,L,R.
def anim_sprites(a):
    P = [SPR['PLAYER_EMIL_%s_WAIT_1' % d] for d in 'DLRU']
    if a < 4: return [P[a]]
    if a < 8: return [P[a - 4] + 1, P[a - 4] + 2]
    if a < 10: return [SPR['PLAYER_EMIL_D_SURPRISE_1'] + a - 8]
    if a < 18: return [SPR['NPC_FIZZ_D_WAIT_1'] + (a - 10) % 4 * 3]
    if a < 74: return [SPR['ITEM_GLOBE_01_01'] + a - 18]
    if a < 100: return [SPR['BULLET_FIRE_BALL_1_01'] + a - 74]
    if a < 106: return [SPR['ITEM_COIN_1G_01'] + (a - 100) * 4 + k for k in range(4)]
    if a < 109: return [SPR['ITEM_MANA_S_01'] + (a - 106) * 4 + k for k in range(4)]
    if a < 249: return [SPR['ENEMY_SLIME_01_D_WAIT_1'] + (a - 109) * 220 // 140]
    if a < 266: return [SPR['ENEMY_GENERATOR_01_D_WAIT_1'] + a - 249]
    first = {266: 'MsgWnd_SkipIcon_01', 267: 'Result_TreasureBox_01', 268: 'Result_TreasureBoxGold_01'}
    if a in first: return list(range(SPR[first[a]], SPR[first[a]] + 3))
    return [SPR['LockIcon_%s_01' % 'UDLR'[a - 269]] + k for k in range(4)]
def anim(a):
    pairs = [(8, sp) for sp in anim_sprites(a)] + [(0, -1)] * (8 - len(anim_sprites(a)))
    return struct.pack('<i16h', s('anim_%03d' % a), *[v for p in pairs for v in p])
s = Strings(); write_idb('db_anim_data.idb', 36, [anim(a) for a in range(273)], s)

# ---------------------------------------------------------------- objects (275)
def obj(i):
    o = dict(type=0, force=0, elem=0, weight=100, life=0.0, hp=(1, 1), atk=(0, 0, 0, 0), atk_on=0, interval=0.0,
             speed=(0.0, 0.0), drop=(0, -1, 0, 0, -1, 0), col=(0, 0, 0, 0), shift=0, shadow=0, height=0,
             flags=[0, 0, 0, 1, 0, 0, 0, 0, 0])
    # flags: slow, paralysis, poison, disp, shadow, rotate, break (= can take damage, see
    # ObjectBase.isValidColision_Damage), map collision, ground collision.
    # speed is per 1/30 s: ObjectBase.updateMove scales it by TelvefenSystem.getConvertRate (0.515 at 60 fps)
    if i == 0:                      # player
        o.update(force=1, hp=(200, 200), speed=(4.0, 4.0), col=(16, 16, 16, 12), shadow=24, height=16,
                 flags=[1, 1, 1, 1, 1, 0, 1, 1, 1])
    elif i < 20:                    # npcs and other characters (DBObjectID.Npc_1 = 1)
        o.update(type=7, hp=(100, 100), speed=(1.5, 1.5), col=(16, 16, 16, 12), shadow=24, height=16,
                 flags=[0, 0, 0, 1, 1, 0, 0, 1, 1])
    elif i < 188:                   # bullets: 20-76 player skills, 77-187 enemy attacks
        s_ = next((k for k in range(36) if skill_obj(k) <= i < skill_obj(k) + (4 if k >= 33 else 1)), None)
        wall = 74 <= i <= 76        # ice walls: skill object + 30 (Object_Player createBullet_IceWall)
        elem = 2 if wall else s_ // 9 if s_ is not None else 0     # ElementType of the skill
        speed = 0.0 if wall else 8.0 if i < 77 else 5.0   # a player's shot reaches 370 (the lock-on range 350)
        o.update(type=1, force=1 if i < 77 else 2, elem=elem, life=3.0 if wall else 1.5,
                 atk=(10, 0, 15, 0), atk_on=1, speed=(speed, speed), col=(16, 16, 8, 8),
                 shift=16, shadow=8, height=16, flags=[0, 0, 0, 1, 1, 1, 0, 0 if wall else 1, 0])
    elif i < 199:                   # dropped items, coins, mana
        o.update(type=2, life=10.0, col=(16, 16, 8, 8), shadow=12, flags=[0, 0, 0, 1, 1, 0, 0, 1, 1])
    elif i < 226:                   # enemies (219-222 demon bosses)
        boss = i >= 219
        o.update(type=3, force=2, hp=(300, 450) if boss else (15, 25), atk=(20, 0, 30, 0), atk_on=1, interval=2.0,
                 speed=(1.0, 1.2), drop=(20, -1, 0, 30, -1, 0), col=(24, 24, 20, 16), shadow=24, height=12,
                 flags=[1, 1, 1, 1, 1, 0, 1, 1, 1])
    elif i < 262:                   # generators 226-257, crystals 258-261
        o.update(type=4, force=2, weight=255, hp=(20, 30), atk=(5, 0, 8, 0), atk_on=1, drop=(30, -1, 0, 40, -1, 0),
                 col=(32, 32, 24, 24), shadow=32, height=16, flags=[0, 0, 0, 1, 1, 0, 1, 1, 1])
    elif i < 274:                   # map objects 262-273 (273 lava)
        o.update(type=5, weight=255, hp=(10, 10), col=(24, 24, 0, 0), shadow=0 if i == 273 else 24,
                 flags=[0, 0, 0, 1, 0, 0, 0 if i == 273 else 1, 0, 0])
    else:                           # 274 effect
        o.update(type=6)
    return struct.pack('<ibbbBf2h4Bi3f6h4B2fBbb9b', s('object_%03d' % i), o['type'], o['force'], o['elem'],
                       o['weight'], o['life'], *o['hp'], *o['atk'], o['atk_on'], o['interval'], *o['speed'],
                       *o['drop'], *o['col'], 1.0, 1.0, o['shift'], o['shadow'], o['height'], *o['flags'])
s = Strings(); write_idb('db_object_data.idb', 72, [obj(i) for i in range(275)], s)

# ---------------------------------------------------------------- maps (53) and map files
W, H = 30, 17
# stage 1 makes the slimes that hunt on sight (199 stays passive until hit, Object_Enemy.onInit)
# the demons' maps (their start scripts add them): Object_Enemy's fixed arena round chip (23, 25)
ARENA_MAPS = ('S3A4P3', 'SP3P4')
STAGE_ENEMIES = {1: (200, 201, 202), 2: (207, 208, 209, 210), 3: (211, 212, 213, 214)}
def map_record(n):
    m = re.match(r'S(\d)A(\d)P(\d)|EX1P(\d)|SP(\d)P(\d)', n)
    stage, area, phase = (0, 0, 1) if n == 'Home' else tuple(map(int, m.group(1, 2, 3))) if m.group(1) \
        else (4, 1, int(m.group(4))) if m.group(4) else (4 + int(m.group(5)), 1, int(m.group(6)))
    layers = [0, 1, -1, 0, 0, 0] + [-1, -1, -1, 0, 0, 0] * 3   # Layer_1 floor, Layer_2 walls
    enemies = STAGE_ENEMIES.get(stage, (199, 207, 211, 200))
    gen = [v for e in enemies for v in (10, e)] + [0, -1] * (6 - len(enemies))
    rank = min(stage, 9)
    diff = struct.pack('<12h9b3b4b6b8b8b2b', *gen,            # 6 x (rate, enemy object id)
                       70, 20, 10, 50, 30, 20, 30, 40, 30,    # map level rate (globe), rows sum to 100
                       70, 20, 10, 50, 30, 15, 5,             # enemy level rate: globe, stone
                       30, 0, 0, 0, 0, 0,                     # (rate, rank) drops: consumable x3,
                       30, rank, 0, 0, 0, 0, 0, 0,            # orb x4,
                       30, rank, 0, 0, 0, 0, 0, 0,            # stone x4
                       5, 5) * 2                              # SP drop rates; Normal and Hard alike
    name = 'map_home' if n == 'Home' else 'map_arena' if n in ARENA_MAPS else 'map_stage'
    return struct.pack('<2h5Bx3B24b3x', s('map_tiles'), s(name),
                       stage, area, phase, 180, 60, 0, 0, 0, *layers) + diff
s = Strings(); write_idb('db_map_data.idb', 168, [map_record(n) for n in MAPS], s)

def map_file(name, events, W=W, H=H):
    edge = lambda x, y: min(x, y, W - 1 - x, H - 1 - y) < 2   # walls two chips thick round the edge
    grid = lambda f: [struct.pack('<h', f(x, y)) for y in range(H) for x in range(W)]
    layer1, walls = grid(lambda x, y: 1), grid(lambda x, y: 2 if edge(x, y) else 0)   # tile 0 floor, tile 1 wall
    write_idb('map/%s.idb' % name, 0, None, tables=[(12, [struct.pack('<f4h', 1.0, W, H, 16, 16)]),
              (2, layer1), (2, walls), (2, []), (2, []), (2, []), (2, []),
              (2, grid(lambda x, y: 0)), (2, grid(lambda x, y: 1 if edge(x, y) else 0)),
              (2, grid(lambda x, y: events.get((x, y), 0)))])
map_file('map_stage', {(4, 8): 55, (27, 14): 56, (15, 3): 59})   # PlayerStart, goal in a corner, Enemy1
map_file('map_home', {(4, 8): 55, (25, 8): 56})
map_file('map_arena', {(23, 38): 55, (45, 41): 56}, 48, 44)   # PlayerStart below the demons, goal in a corner

# ---------------------------------------------------------------- shop (26)
def shop(i):  # lineup 2k opens with stage k: orb, bracelet, two stones, a consumable; 2k+1: grimoires
    st, stone = i // 2, ITEMS.index('Stone_HpPlus') + 2 * (i // 2)
    if i % 2 == 0:
        return struct.pack('<18h', st, 0, ITEMS.index('Globe_01_N') + st, ITEMS.index('Bracelet_01_N') + st,
                           stone, 50, stone + 1, 50, -1, 0, -1, 0,
                           ITEMS.index('Expend_Herb') + st if st < 6 else -1, 0, -1, -1, -1, -1)
    gr = [grimoire_item(4 * st + k) if 4 * st + k < 36 else -1 for k in range(4)]
    return struct.pack('<18h', st, 0, -1, -1, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, *gr)
write_idb('db_shop_data.idb', 36, [shop(i) for i in range(len(SHOPS))])

# ---------------------------------------------------------------- pictures
PNGS = {'system': (256, 256), 'font_22_01': (1024, (len(GLYPHS) // 32 + 1) * 24), 'shadow_001': (64, 64),
        'object_001': (256, 256), 'object_001_add': (256, 256), 'logo_publisher_01': (512, 256),
        'congratulations_01': (960, 544), 'congratulations_02': (960, 544), 'gallery_thumbnail_01': (256, 128),
        'map_tiles': (512, 64)}
PNGS.update({'interface_01_' + l: (1024, 1024) for l in LANGS})
PNGS.update({'logo_title_' + l: (512, 256) for l in LANGS})
PNGS.update({'gallery_sp_%s_%02d' % (k, j): (960, 544) for k, n in
             (('emil', 7), ('fizz', 2), ('monster', 1), ('dot', 1)) for j in range(1, n + 1)})
for n, (w, h) in PNGS.items():
    write_png('res/drawable/%s.png' % n, w, h)
write_png('res/system/sys_splash.png', 960, 544)
