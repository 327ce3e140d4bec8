#!/usr/bin/env python3
"""Writes the story's event scripts, res/raw/database/{en,jp}/db_event_data_<name>.idb (the same
records in both), in their plainest working form: a line or two in the message window, then what
the caller acts on (ScriptResult for scripts that Task_MainGame.updateState_ScriptEvent plays; the
demon boss for the scripts that a map start or a boss's death plays).
Record (DBScriptData, 24 bytes): s16 command, s16[7] params, f32 time, s32 text offset.
Run from anywhere: python3 tools/make_events.py   (standard library only)."""
import os, re, struct

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
src = lambda f: open(os.path.join(ROOT, 'src', f), encoding='utf-8').read()

def enum(f, name):
    body = re.sub(r'//[^\n]*', '', re.search(r'enum\s+%s\s*\{(.*?)\}' % name, src(f), re.S).group(1))
    names = [p.split('=')[0].strip() for p in body.split(',') if p.strip()]
    return {n: i - 1 for i, n in enumerate(names)}          # Invalid = -1 comes first

CMD, RESULT = enum('enum.h.cs', 'ScriptCommand'), enum('appDefine.cs', 'ScriptResult')
FACE = int(re.search(r'MsgWnd_Face_Emil_Normal = (\d+);', src('SpriteDataID.cs')).group(1))
ENEMY, BOSS = 2, 1001                                   # ObjectType.Enemy, ObjectSubType.Boss
DISAPPEAR = enum('enum.h.cs', 'ObjectEventID')['DisappearDemon']

def say(*lines):      # open the window on the first line, change to the next on Enter, close
    out = [('MessageWindow_Open', (-1, -1, -1, -1, FACE), 0, lines[0]), ('MessageWindow_Wait',)]
    for t in lines[1:]:
        out += [('MessageWindow_ChangeText', (0, 0, 0, 0, FACE), 0, t), ('MessageWindow_Wait',)]
    return out + [('MessageWindow_Close',), ('MessageWindow_Wait',)]
result = lambda r: [('SetResult', (RESULT[r],))]
boss = lambda obj: [('Object_AddEnemy', (736, 800, obj, BOSS, -1))]                # at the arena's centre
gone = [('Object_SendEvent', (ENEMY, BOSS, 0, DISAPPEAR, 0))]                       # the fallen demon fades
pause = lambda on: [('GamePause', (1 if on else 0,))]
fade = lambda cmd, t=0.5: [(cmd, (1,), t), ('ScreenFilter_Wait',)]                  # the whole screen

SCRIPTS = {
    # boot events on the Home map (Task_MainGame load end), their result picks the next screen
    'Prologue': fade('ScreenFilter_FadeOut') + say('A dark power stirs in the forest.',
                'Monsters pour out of the crystals.', 'I will go and stop them!')
                + fade('ScreenFilter_FadeIn') + result('GoTutorial'),
    'S2Begin': say('The forest is safe again.', 'Next, the cave.') + result('UnlockS2'),
    'S3Begin': say('The cave is clear.', 'Now the lava fields.') + result('UnlockS3'),
    'S3ClearNormal': say('The demon is gone. Peace returns.') + result('GoCongratulations1'),
    'EX1ClearHard': say('We got out in time!') + result('GoMainMenu'),
    'SP1Begin': say('A strange portal has opened.') + result('UnlockSP1'),
    'SP3ClearNormal': say('The last demon has fallen.') + result('GoCongratulations2'),
    'SP3ClearHard': say('Not even the strongest demon could stop us.') + result('GoMainMenu'),
    # map starts (Task_MainGame.bootEvent): play goes on after them
    'S1A1': say('Destroy the crystals and reach the portal!'),
    'S1A4': say('A strong foe is near.'),
    'S2A1': say('It is dark in this cave.'),
    'S2A4': say('Something big lives down here.'),
    'S3A1': say('The ground is burning hot.'),
    'S3A4_1': say('So you came, little mage.') + boss(219),
    'EX1A1': say('The castle is falling! Run!'),
    'SP1P4': say('The portal hums with power.'),
    'SP2P4': say('Almost there.'),
    'SP3P4_1': say('You again?') + boss(221),
    # a demon's death (Object_Enemy.onReceivedDamage), in play
    'S3A4_2': pause(1) + say('This is not over!') + pause(0) + gone + boss(220),
    'S3A4_3a': pause(1) + say('Impossible...') + pause(0) + gone,
    'S3A4_3b': pause(1) + say('Impossible... again...') + pause(0) + gone,
    'SP3P4_2': pause(1) + say('Now see my true form!') + pause(0) + gone + boss(222),
    'SP3P4_3': pause(1) + say('How... could I lose...') + pause(0) + gone,
    # the stage result of the last stages (Task_MainGame.updateState_StageResult)
    'S3A4_4a': say('We won! But the demon may return.') + result('UnlockS3A4HardMode'),
    'S3A4_4b': say('The castle is collapsing!') + result('GoEX1'),
    'SP3P4_4a': say('It is over, for now.') + result('UnlockSP3HardMode'),
    'SP3P4_4b': say('The portal closes behind us.') + result('GoMainMenu'),
    # Task_Tutorial: event values 0 and 1 slide its character out and back; it goes on to S1A1
    'Tutorial': fade('ScreenFilter_FadeOut') + say('Move with the pad.', 'Cast skills with the face buttons.')
                + [('SetEventValue', (0, 1))] + say('Destroy the crystals, then stand in the portal.')
                + [('SetEventValue', (1, 1))] + fade('ScreenFilter_FadeIn'),
}

def write(name, rows):
    strs, at = bytearray(b'\0'), {}
    def s(t):
        if not t: return 0
        if t not in at: at[t] = len(strs); strs.extend(t.encode('utf-8') + b'\0')
        return at[t]
    rec = lambda cmd, p=(), t=0.0, text='': struct.pack('<8hfi', CMD[cmd], *(list(p) + [0] * 7)[:7], t, s(text))
    recs = b''.join(rec(*r) for r in rows)
    out = struct.pack('<4I2I', 0x42444E49, 1, 1, 0, 24, len(rows)) + recs + bytes(strs)
    for lang in ('en', 'jp'):
        path = os.path.join(ROOT, 'Application/res/raw/database', lang, 'db_event_data_%s.idb' % name)
        open(path, 'wb').write(out)

assert len(SCRIPTS) == 28
for name, rows in SCRIPTS.items():
    write(name, rows)
