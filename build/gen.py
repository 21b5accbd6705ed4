#!/usr/bin/env python3
"""Writes one SDK-style project per assembly of the layout (build/layout.json) and the solution.
The list "not yet in the build" of each project is kept from the existing project file."""
import json, os, re, subprocess, sys
ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
L = json.load(open(os.path.join(ROOT, 'build', 'layout.json')))
MARK = 'not yet in the build'

def proj_path(a):
    return os.path.join(ROOT, a['include'][0].split('/')[0], a['name'] + '.csproj')

def rel(frm, to):
    return os.path.relpath(os.path.join(ROOT, to), os.path.dirname(frm)).replace('/', '\\')

def folder_no(a):
    return {p.split('/')[0][:3] for p in a['include']}

def read_pending(path):
    if not os.path.exists(path):
        return []
    txt = open(path).read()
    m = re.search(r'<ItemGroup Label="%s"[^>]*>(.*?)</ItemGroup>' % MARK, txt, re.S)
    p = re.search(r'<PropertyGroup Label="%s"[^>]*>(.*?)</PropertyGroup>' % MARK, txt, re.S)
    return (re.findall(r'<(\w+) Remove="([^"]+)"', m.group(1)) if m else []) + \
        (re.findall(r'<(\w+)>([^<]*)</\w+>', p.group(1)) if p else [])

def framework_identity(stub):
    p = os.path.join(ROOT, 'stubs', stub, stub + '.csproj')
    return os.path.exists(p) and '<PublicSign>true</PublicSign>' in open(p).read()

def write(a, pending=None):
    path = proj_path(a)
    if pending is None:
        pending = read_pending(path)
    d = os.path.dirname(path)
    wpf = a.get('wpf', False)
    out = ['<Project Sdk="Microsoft.NET.Sdk">', '  <PropertyGroup>',
           '    <OutputType>%s</OutputType>' % a['kind'],
           '    <AssemblyName>%s</AssemblyName>' % a['name'],
           '    <RootNamespace>%s</RootNamespace>' % a['name']]
    if wpf:
        out.append('    <UseWPF>true</UseWPF>')
        out.append('    <UseWindowsForms>true</UseWindowsForms>')
    out.append('  </PropertyGroup>')
    items = []
    for inc in a['include'][1:]:
        items.append('    <Compile Include="%s\\**\\*.cs" />' % rel(path, inc))
    for ex in a['exclude']:
        full = os.path.join(ROOT, ex)
        r = rel(path, ex)
        if os.path.isdir(full):
            items.append('    <Compile Remove="%s\\**" />' % r)
        else:
            items.append('    <Compile Remove="%s" />' % r)
    for x in a.get('items', []):
        items.append('    ' + x)
    if items:
        out += ['  <ItemGroup>'] + items + ['  </ItemGroup>']
    refs = ['    <ProjectReference Include="%s" />' % rel(path, os.path.relpath(proj_path(by[r]), ROOT)) for r in a['refs']]
    nos = folder_no(a)
    for stub, users in L['stubs'].items():
        if nos & set(users):
            p = 'stubs/%s/%s.csproj' % (stub, stub)
            # A stand-in that carries a framework assembly's identity (public-signed with the
            # framework's key) is not compiled against (the framework's reference assembly is);
            # it is copied beside the program, which loads it.
            extra = ' ReferenceOutputAssembly="false" OutputItemType="Content" CopyToOutputDirectory="PreserveNewest"' if framework_identity(stub) else ''
            refs.append('    <ProjectReference Include="%s" Condition="Exists(\'$(MSBuildThisFileDirectory)%s\') And \'$(NoStubs)\' != \'true\'"%s />' % (rel(path, p), rel(path, p), extra))
    for pkg, ver, users in L['packages']:
        if nos & set(users):
            refs.append('    <PackageReference Include="%s" Version="%s" />' % (pkg, ver))
    if refs:
        out += ['  <ItemGroup>'] + refs + ['  </ItemGroup>']
    props = [(k, v) for k, v in set(pending) if k == 'OutputType']
    if props:
        out.append('  <PropertyGroup Label="%s" Condition="\'$(AllFiles)\' != \'true\'">' % MARK)
        out += ['    <%s>%s</%s>' % (k, v, k) for k, v in props]
        out.append('  </PropertyGroup>')
    out.append('  <ItemGroup Label="%s" Condition="\'$(AllFiles)\' != \'true\'">' % MARK)
    for kind, f in sorted(set(pending) - set(props), key=lambda t: (t[1], t[0])):
        out.append('    <%s Remove="%s" />' % (kind, f))
    out += ['  </ItemGroup>', '</Project>', '']
    open(path, 'w').write('\n'.join(out))
    return path

by = {a['name']: a for a in L['assemblies']}
if __name__ == '__main__':
    for a in L['assemblies']:
        write(a)
    print('written', len(L['assemblies']))
