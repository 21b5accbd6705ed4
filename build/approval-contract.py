#!/usr/bin/env python3
# Checks the approval server's contract against its clients: every operation of the clients'
# contract (047 ApproveService/IApproveService.cs) that some caller in the tree calls must be an
# operation of the server contract (013 IApproveService.cs with its parts in added/, and the base
# contract 021 IUniarchServiceBase). Call sites are found by name (".Name(" outside the proxy, the
# server and the tests); the job server's proxy (047 UAServiceLib) has operations of the same names
# and is left out. Prints the called operations the server lacks; exit code 1 when there are any.
# Usage: python3 build/approval-contract.py [repository root] [-v]
import re,sys,os,subprocess
root=sys.argv[1] if len(sys.argv)>1 else '.'
def server_ops(path):
    s=open(path,encoding='utf-8-sig').read()
    s=re.sub(r'//[^\n]*','',s)
    ops=set()
    for m in re.finditer(r'\[OperationContract(?:Attribute)?(\([^\]]*\))?\]',s):
        i=m.end()
        while True:
            while s[i].isspace(): i+=1
            if s[i]!='[': break
            d=0
            while True:
                d+=s[i]=='['; d-=s[i]==']'; i+=1
                if d==0: break
        n=re.search(r'Name\s*=\s*"([^"]+)"',m.group(1) or '')
        ops.add(n.group(1) if n else re.match(r'[^(]*?(\w+)\s*\(',s[i:],re.S).group(1))
    return ops
srv=server_ops(os.path.join(root,'013_ApproveService/src/IApproveService.cs'))|server_ops(os.path.join(root,'021_WELTADOR/src/ServiceBase/IUniarchServiceBase.cs'))
for extra in subprocess.run(['bash','-c',f'find {root}/013_ApproveService/added -name "*.cs"'],capture_output=True,text=True).stdout.split():
    if 'interface IApproveService' in open(extra,encoding='utf-8-sig').read(): srv|=server_ops(extra)
cli=open(os.path.join(root,'047_Dralalio/src/ApproveService/IApproveService.cs'),encoding='utf-8-sig').read()
cops=re.findall(r'(?<!Reply)Action="http://tempuri.org/I\w+/(\w+)"',cli)
missing=[o for o in dict.fromkeys(cops) if o not in srv]
called={}
for o in missing:
    base=o[:-5] if o.endswith('Async') else o
    r=subprocess.run(['grep','-rlE',rf'\.{base}(Async)?\s*\(','--include=*.cs',root],capture_output=True,text=True).stdout.split()
    r=[f for f in r if '/UAServiceLib/' not in f and '/ApproveService/IApproveService.cs' not in f and '/ApproveService/ApproveServiceClient.cs' not in f and '/tests/' not in f and '/013_ApproveService/' not in f and '/obj/' not in f]
    if r: called[o]=r
print('client ops',len(set(cops)),'server ops',len(srv),'client-only',len(missing),'called',len(called))
for o,f in called.items(): print(o,' '.join(sorted(set(x[len(root)+1:] for x in f))))
if '-v' in sys.argv:
  print('uncalled:',' '.join(o for o in missing if o not in called))
sys.exit(1 if called else 0)
