#!/usr/bin/env python3
"""Finds each project's list "not yet in the build": builds the project, moves the files that
fail into the list, and repeats until it builds.  Usage: build/pending.py [--reset] [Assembly ...]
--reset starts again from all files (after a stand-in or a fix came in)."""
import os, re, subprocess, sys
from concurrent.futures import ThreadPoolExecutor
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
import gen
ROOT = gen.ROOT
ERR = re.compile(r'^(.*?)\((\d+),(\d+)\): error (\w+):')

def build(path):
    p = subprocess.run(['dotnet', 'build', path, '--no-restore', '-nologo', '-v:q', '-clp:NoSummary',
                        '-p:BuildProjectReferences=false'] + os.environ.get('BUILDARGS', '').split(), capture_output=True, text=True, cwd=ROOT)
    return p.returncode, p.stdout + p.stderr

def settle(a, reset):
    path = gen.proj_path(a)
    d = os.path.dirname(path)
    pending = [] if reset else gen.read_pending(path)
    gen.write(a, pending)
    for rnd in range(60):
        rc, out = build(path)
        if rc == 0:
            return '%s: ok, %d pending after %d rounds' % (a['name'], len(pending), rnd)
        new = set()
        loose = []
        for line in out.splitlines():
            m = ERR.match(line.strip())
            if 'error CS5001' in line:
                new.add(('OutputType', 'Library'))
            if not m:
                if ': error' in line:
                    loose.append(line.strip())
                continue
            f = os.path.normpath(m.group(1))
            r = os.path.relpath(f, d)
            if r.split(os.sep)[0] == 'obj':
                g = re.sub(r'\.g(\.i)?\.cs$', '.xaml', os.path.join(*r.split(os.sep)[2:]))
                new.add(('Page', g.replace('/', '\\')))
                new.add(('Compile', (g + '.cs').replace('/', '\\')))
            elif f.endswith('.xaml'):
                new.add(('ApplicationDefinition' if 'ApplicationDefinition Include="%s"' % r.replace('/', '\\') in open(path).read() else 'Page', r.replace('/', '\\')))
                new.add(('Compile', (r + '.cs').replace('/', '\\')))
            else:
                new.add(('Compile', r.replace('/', '\\')))
                if f.endswith('.xaml.cs'):
                    new.add(('Page', r[:-3].replace('/', '\\')))
        new -= set(pending)
        if not new:
            return '%s: FAILS without a file to blame:\n  %s' % (a['name'], '\n  '.join(sorted(set(loose))[:20]))
        pending += sorted(new)
        gen.write(a, pending)
    return '%s: no end' % a['name']

def main():
    args = [x for x in sys.argv[1:] if not x.startswith('--')]
    reset = '--reset' in sys.argv
    import glob
    for stub in sorted(glob.glob(os.path.join(ROOT, 'stubs', '*', '*.csproj'))):
        rc, out = subprocess.run(['dotnet', 'build', stub, '-nologo', '-v:q'], capture_output=True, text=True).returncode, ''
        if rc:
            print('stand-in does not build:', stub, flush=True)
    todo = [a for a in gen.L['assemblies'] if not args or a['name'] in args]
    done = {a['name'] for a in gen.L['assemblies']} - {a['name'] for a in todo}
    with ThreadPoolExecutor(int(os.environ.get('JOBS', '4'))) as ex:
        while todo:
            wave = [a for a in todo if all(r in done for r in a['refs'])]
            for msg in ex.map(lambda a: settle(a, reset), wave):
                print(msg, flush=True)
            done |= {a['name'] for a in wave}
            todo = [a for a in todo if a not in wave]

if __name__ == '__main__':
    main()
