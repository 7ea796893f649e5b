#!/usr/bin/env bash
# 电流表替身的启动器（stub，不是产品的一部分）。
# 用法: stubs/run.sh [RECORDS_FILE ...] -- COMMAND [ARGS...]
# 在私有的 /dev 中（端口扫描看不到也碰不到本机的 /dev/ttyS0 控制台），为第 i 个记录文件接上电流表替身 /dev/ttyUSB<i>，
# 没有 DISPLAY 时启动 Xvfb，以 LD_PRELOAD=ptyfix.so 运行命令并返回它的退出码，最后停止自己启动的一切。
set -euo pipefail
stubs=$(cd "$(dirname "$0")" && pwd)
if [ -z "${RUN_SH_PRIVATE_DEV:-}" ]; then
    exec env RUN_SH_PRIVATE_DEV=1 unshare --mount --propagation private bash "$0" "$@"
fi

# 私有的 /dev：只有 null、zero、random、urandom、full、tty，新的 devpts 实例，shm 和 fd 链接
dev=$(mktemp -d)
mount -t tmpfs -o mode=755 dev "$dev"
for name in null zero random urandom full tty; do
    touch "$dev/$name"
    mount --bind "/dev/$name" "$dev/$name"
done
mkdir "$dev/pts" "$dev/shm"
mount -t devpts -o newinstance,ptmxmode=0666 devpts "$dev/pts"
mount -t tmpfs -o mode=1777 shm "$dev/shm"
ln -s pts/ptmx "$dev/ptmx"
ln -s /proc/self/fd "$dev/fd"
ln -s /proc/self/fd/0 "$dev/stdin"
ln -s /proc/self/fd/1 "$dev/stdout"
ln -s /proc/self/fd/2 "$dev/stderr"
mount --move "$dev" /dev
rmdir "$dev"

# 需要时构建电流表替身和 ptyfix.so
out="$stubs/build"
mkdir -p "$out"
[ "$out/Meter.exe" -nt "$stubs/meter/Meter.cs" ] || mcs -out:"$out/Meter.exe" "$stubs/meter/Meter.cs" >/dev/null
[ "$out/ptyfix.so" -nt "$stubs/ptyfix.c" ] || gcc -shared -fPIC -O2 -o "$out/ptyfix.so" "$stubs/ptyfix.c" -ldl

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
i=0
while [ $# -gt 0 ] && [ "$1" != "--" ]; do
    socat pty,raw,echo=0,link=/dev/ttyUSB$i EXEC:"mono $out/Meter.exe $(realpath -m "$1")" &
    pids+=($!)
    until [ -e /dev/ttyUSB$i ]; do sleep 0.05; done
    i=$((i + 1))
    shift
done
[ $# -gt 0 ] && shift

if [ -z "${DISPLAY:-}" ]; then
    display=$(mktemp)
    Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp 3>"$display" 2>/dev/null &
    pids+=($!)
    until [ -s "$display" ]; do sleep 0.05; done
    export DISPLAY=:$(cat "$display")
    rm -f "$display"
fi

set +e
env -u RUN_SH_PRIVATE_DEV LD_PRELOAD="$out/ptyfix.so" "$@"
