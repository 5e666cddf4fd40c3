#!/usr/bin/env python3
"""Generator of blank placeholder content for the game's missing art and sound.

Writes every asset the game loads as a plain MonoGame .xnb (format 5, platform 'd' = DesktopGL)
under Content/: flat-colour Texture2Ds, a white cube Model (centred on the origin, 10 units
wide like a wall cell, 1 unit for the gun and info bar models; one mesh, one part, one
BasicEffect), 0.1 s silent SoundEffects, and the Song Audio/AndroidTheme (.xnb pointing at a
silent AndroidTheme.ogg, made with oggenc from Debian vorbis-tools). Run: python3 tools/make_content.py

FontB.xnb (DejaVu Sans, size 100, characters 32..126, Color texture) is built by the MonoGame
content builder only with --font (needs Debian fonts-dejavu-core and libfreetype-dev):
  dotnet tool install dotnet-mgcb --version 3.8.3 --tool-path /tmp/mgcb
  MGCB=/tmp/mgcb/mgcb python3 tools/make_content.py --font
"""
import math, os, struct, subprocess, sys, tempfile

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'Content')
NS = 'Microsoft.Xna.Framework.Content.'


def v7(n):  # 7-bit encoded int
    out = b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80]); n >>= 7
    return out + bytes([n])


def s7(s):
    b = s.encode('utf-8'); return v7(len(b)) + b


def xnb(name, readers, body):
    data = v7(len(readers)) + b''.join(s7(NS + r) + struct.pack('<i', 0) for r in readers) + body
    path = os.path.join(ROOT, *name.split('/')) + '.xnb'
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(b'XNBd\x05\x00' + struct.pack('<I', 10 + len(data)) + data)


def texture(name, w, h, rgb):
    px = bytes(rgb) + b'\xff'
    xnb('Textures/' + name, ['Texture2DReader'],
        v7(0) + v7(1) + struct.pack('<iIIII', 0, w, h, 1, w * h * 4) + px * (w * h))


def cube_body(h):
    f = lambda *a: struct.pack('<%df' % len(a), *a)
    vb, ib = b'', b''
    for i in range(3):
        for s in (1, -1):
            n = [0, 0, 0]; n[i] = s
            u = [0, 0, 0]; u[(i + 1) % 3] = s
            v = [0, 0, 0]; v[(i + 2) % 3] = 1
            base = len(vb) // 32
            for a, b, tu, tv in ((-1, -1, 0, 1), (1, -1, 1, 1), (1, 1, 1, 0), (-1, 1, 0, 0)):
                p = [h * (n[k] + a * u[k] + b * v[k]) for k in range(3)]
                vb += f(*p) + f(*n) + f(tu, tv)
            # corners 0..3 run counter-clockwise seen from outside; XNA front faces are clockwise
            ib += struct.pack('<6H', *[base + k for k in (0, 3, 2, 0, 2, 1)])
    ident = f(*[1.0 if r == c else 0.0 for r in range(4) for c in range(4)])
    model = (struct.pack('<I', 1) + v7(6) + s7('Root') + ident           # bones: name, transform
             + b'\x00' + struct.pack('<I', 0)                            # parent none, no children
             + struct.pack('<i', 1) + v7(6) + s7('Cube') + b'\x01'       # one mesh, parent bone 0
             + f(0, 0, 0, h * math.sqrt(3)) + v7(0)                      # bounding sphere, tag
             + struct.pack('<5i', 1, 0, 24, 0, 12) + v7(0)               # one part, tag
             + v7(1) + v7(2) + v7(3)                                     # vb, ib, effect
             + b'\x01' + v7(0))                                          # root bone 0, tag
    decl = struct.pack('<11i', 32, 3, 0, 2, 0, 0, 12, 2, 3, 0, 24) + struct.pack('<3i', 1, 2, 0)
    vbuf = v7(2) + decl + struct.pack('<I', 24) + vb
    ibuf = v7(4) + b'\x01' + struct.pack('<i', len(ib)) + ib
    eff = v7(5) + v7(0) + f(1, 1, 1, 0, 0, 0, 0, 0, 0, 16, 1) + b'\x00'
    return v7(3) + v7(1) + model + vbuf + ibuf + eff


MODEL_READERS = ['ModelReader', 'VertexBufferReader', 'VertexDeclarationReader',
                 'IndexBufferReader', 'BasicEffectReader', 'StringReader']

SOUNDS = '''gun16 newgun4 gun2 pulserifle gun17 cycmotor laser3 laser4 footstep rico1 rico2 rico3
rico4 ting1 ting2 shutdown shutdown2 shutdown3 shutdown4 shutdown5 robotfootstep whirr2 jump
scanner2 dooropen3 mortar bombbleep humanoid target intruder die killit destroy malfunction
repairing reboot powerup online covermeiwill kneelattack surrender assistassist jointheattack
weobey spark reload ahh hit tone dying1 dying2 dying3 doorlock doorunlock press glass2 glassHit
tubestart transmaton transmatac comp1 tmstart tmloop destruct alarm2 tone2 squeal1 squeal2
squeal3 squeal4 squeal5 youhavewon heartbeat deb1 robCrash seldelix'''.split()
LARA = '''destroyhim destroythehuman humans iwill machines myplague sentinelskill soon weshallrule
idont arrrrr'''.split()
MODELS = '''1 2 4 sc3 sc1 robgun blltsmk gun5 PAR2 gun4 cycbody gun6 cycbarr shardModel ammoclip
grenade pickUpGun1 pickUpGun2 pickUpGun3 pickUpGun4 pickUpGun10 shells powerCell cycAmmo health
healthbar'''.split() + [str(n) for n in range(11, 348)]
# the first-person gun and the info bar on it, drawn just in front of the camera: a 1-unit cube
HELD = 'gun5 PAR2 gun4 cycbody gun6 cycbarr healthbar 13'.split() + [str(n) for n in range(320, 330)]
# Textures\0, \1 and every N with textureUsed[N] = true in Game1.Initialize (includes 63 and 597)
NUMBERED = '''0 1 4 8 11 12 13 14 15 16 17 23 24 25 26 27 28 29 30 36 39 47 53 56 60 63 87 91 92 93
95 97 98 113 114 126 190 191 193 195 196 206 207 208 215 219 221 223 226 295 548 549 554 555 558
559 562 566 567 570 573 574 580 596 597 600 601 604 609 610 614 616 626 628 629 637 638 640 641
643 648 655 656 657 658 659 660 661 662 668 673 674 676 677 703 708 709 710 719 721 725 743 756
760 770 771 772 773 774 775 783 790 793 798 804 806 808 809 810 824 826 828 847 848 857 858 859
860'''.split()
SMALL = '''grid bulletHole bulletHole2 bulletHole3 crack3 debris2 bulletSmoke smoke4 yellowflare
flare2 blueflare zapFlare redflare3 gunTexture bottex shatGlass'''.split()
SCREENS = 'title background help1 help2 help3 con3'.split()


def main():
    for n in SMALL + NUMBERED:
        texture(n, 16, 16, (200, 200, 200))
    for n in SCREENS:
        texture(n, 1280, 720, (40, 44, 56))
    texture('SeldeLix 2', 622, 512, (48, 48, 48))
    for i in range(1, 9):
        texture('level %d' % i, 64, 36, (48, 48, 48))

    for m in MODELS:
        xnb('Models/' + m, MODEL_READERS, cube_body(0.5 if m in HELD else 5))

    rate, count = 22050, 2205  # 0.1 s, mono, 16-bit PCM silence
    fmt = struct.pack('<HHIIHHH', 1, 1, rate, rate * 2, 2, 16, 0)
    snd = (v7(0) + v7(1) + struct.pack('<I', len(fmt)) + fmt + struct.pack('<I', count * 2)
           + bytes(count * 2) + struct.pack('<3i', 0, count, 100))
    for s in SOUNDS + ['LARA Audio/' + s for s in LARA]:
        xnb('Audio/' + s, ['SoundEffectReader'], snd)

    secs = 3  # Song: .xnb naming the .ogg beside it, then the duration (ms) as an Int32 object
    ogg = os.path.join(ROOT, 'Audio', 'AndroidTheme.ogg')
    subprocess.run(['oggenc', '-Q', '-s', '1', '-r', '-B', '16', '-C', '1', '-R', '22050', '-o', ogg, '-'],
                   input=bytes(22050 * 2 * secs), check=True)
    xnb('Audio/AndroidTheme', ['SongReader', 'Int32Reader'],
        v7(0) + v7(1) + s7('AndroidTheme.ogg') + v7(2) + struct.pack('<i', secs * 1000))
    if '--font' in sys.argv:
        font()


FONT = '''<?xml version="1.0" encoding="utf-8"?>
<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">
 <Asset Type="Graphics:FontDescription"><FontName>DejaVu Sans</FontName><Size>100</Size>
  <Spacing>0</Spacing><UseKerning>true</UseKerning><Style>Regular</Style><CharacterRegions>
  <CharacterRegion><Start>&#32;</Start><End>&#126;</End></CharacterRegion></CharacterRegions>
 </Asset></XnaContent>'''


def font():  # build leftovers stay in a temporary folder
    with tempfile.TemporaryDirectory() as tmp:
        with open(os.path.join(tmp, 'FontB.spritefont'), 'w') as f:
            f.write(FONT)
        subprocess.run([os.environ.get('MGCB', 'mgcb'), '/platform:DesktopGL',
                        '/outputDir:' + os.path.abspath(ROOT), '/intermediateDir:' + tmp + '/obj',
                        '/processorParam:TextureFormat=Color', '/build:FontB.spritefont'],
                       cwd=tmp, check=True)


if __name__ == '__main__':
    main()
