# Writes the three XACT banks the game opens (GameSounds.xgs, Wave Bank.xwb, Sound Bank.xsb) in the
# binary formats MonoGame's AudioEngine, WaveBank and SoundBank read. The sound is a blank
# placeholder: every cue plays the same second of silent mono 16-bit PCM.
import struct

MUSIC = ["TitleTheme"] + ["Track%d" % n for n in range(1, 8)] + ["FinalBoss"]
EFFECTS = ["MissileFire", "MenuForward", "MenuSelect", "MenuBack", "GameStart", "GameFinish",
           "EnemyDie", "SonarBomb", "Pickup"]
CATEGORIES = ["Global", "Default", "Music"]
RATE = 8000
WAVE = bytes(RATE * 2)


def settings():
    names = b"".join(name.encode() + b"\0" for name in CATEGORIES)
    cats_offset = 77
    names_offset = cats_offset + 10 * len(CATEGORIES)
    header = b"XGSF" + struct.pack("<HHHIIB", 0, 42, 0, 0, 0, 3)
    header += struct.pack("<7H", len(CATEGORIES), 0, 0x16, 0x16, 0, 0, 0)
    header += struct.pack("<11I", cats_offset, 0, 0, 0, 0, 0, names_offset, names_offset + len(names), 0, 0, 0)
    # Each category: no instance limit (0xff), no fades, 0 dB (0xB4), public.
    cats = b"".join(struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0xFFFF, 0xB4, 2) for _ in CATEGORIES)
    return header + cats + names


def wave_bank():
    data_offset, meta_offset = 52, 148
    play_offset = meta_offset + 24
    header = b"WBND" + struct.pack("<II", 46, 44)
    header += struct.pack("<10I", data_offset, 96, meta_offset, 24, 0, 0, 0, 0, play_offset, len(WAVE))
    # Format: PCM, 1 channel, RATE Hz, block align 2, 16 bits.
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
    data = struct.pack("<II", 0, 1) + b"Wave Bank".ljust(64, b"\0") + struct.pack("<III", 24, 0, 0)
    data = data.ljust(96, b"\0")
    meta = struct.pack("<IIIIII", 0, fmt, 0, len(WAVE), 0, 0)
    return header + data + meta + WAVE


def sound_bank():
    cues = MUSIC + EFFECTS
    names = b"".join(name.encode() + b"\0" for name in cues)
    bank_names_offset = 74
    cues_offset = bank_names_offset + 64
    sounds_offset = cues_offset + 5 * len(cues)
    names_offset = sounds_offset + 12 * len(cues)
    header = b"SDBK" + struct.pack("<HHHIIB", 0, 43, 0, 0, 0, 1)
    header += struct.pack("<HHHHBHHH", len(cues), 0, 0, len(cues), 1, len(cues), len(names), 0)
    header += struct.pack("<10I", cues_offset, 0, names_offset, 0, 0, 0, bank_names_offset, 0, 0, sounds_offset)
    table = b"".join(struct.pack("<BI", 4, sounds_offset + 12 * i) for i in range(len(cues)))
    # Each sound: simple, its category, 0 dB, no pitch shift, track 0 of wave bank 0.
    sounds = b"".join(struct.pack("<BHBhBHHB", 0, 2 if cue in MUSIC else 1, 0xB4, 0, 0, 0, 0, 0) for cue in cues)
    return header + b"Wave Bank".ljust(64, b"\0") + table + sounds + names


for file_name, make in (("GameSounds.xgs", settings), ("Wave Bank.xwb", wave_bank), ("Sound Bank.xsb", sound_bank)):
    with open(file_name, "wb") as out:
        out.write(make())
