#!/usr/bin/env bash
# Starts the coupler stand-in (a device stand-in, see CouplerStandIn/Coupler.cs) and the program in
# two network namespaces joined by a veth pair, so that the search broadcast stays between them and
# never leaves this machine. Needs root and iproute2; the program opens on $DISPLAY, and the
# stand-in stops when the program closes. Arguments, if any, are the stand-in's settings
# (CouplerStandIn/Program.cs); without them it plays an "AU7 1023-EIP" with four modules.
# In the program choose the adapter nms-veth-pc (198.51.100.10), then Search and Query.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
pc=nms-pc
coupler=nms-coupler

if ! ip netns list | grep -qw "$pc"; then
    ip netns add "$pc"
    ip netns add "$coupler"
    ip link add nms-veth-pc type veth peer name nms-veth-cpl
    ip link set nms-veth-pc netns "$pc"
    ip link set nms-veth-cpl netns "$coupler"
    ip -n "$pc" addr add 198.51.100.10/24 dev nms-veth-pc
    ip -n "$coupler" addr add 198.51.100.20/24 dev nms-veth-cpl
    for ns in "$pc" "$coupler"; do
        ip -n "$ns" link set lo up
    done
    ip -n "$pc" link set nms-veth-pc up
    ip -n "$coupler" link set nms-veth-cpl up
fi

dotnet build "$top/NetModuleSearch.sln" -nologo -v q >/dev/null

if [ $# -eq 0 ]; then
    set -- --ip 198.51.100.20 --name "AU7 1023-EIP" --gateway 198.51.100.1 --mask 255.255.255.0 \
        --mac 00-11-22-AA-BB-CC --version V1.2 --module 1,2,0 --module 3,1,1 --module 2,0,2 --module 5,0,0
fi
ip netns exec "$coupler" mono "$top/stubs/CouplerStandIn/bin/Debug/net48/CouplerStandIn.exe" "$@" &
standin=$!
trap 'kill $standin 2>/dev/null || true' EXIT

cd "$top/src/ValnoZa/NetModuleSearch/Configuration/bin/Debug/net48"
ip netns exec "$pc" env MONO_IOMAP=all mono ValnoZa.NetModuleSearch.Configuration.exe
