#!/bin/bash
# Starts the desktop launcher (RenvonixDesign.exe) the way an installed copy runs:
#   scripts/start-launcher.sh [launcher arguments...]
# It builds the launcher (and renvonix-core / renvonix when they build), lays out what the
# installer would under $RENVONIX_RUN_DIR (default /tmp/renvonix-run):
#   Home/Program/          the exe with its config, LicenseDll.dll, the native stand-ins and,
#                          if built, renvonix-core.dll, renvonix.dll and their libraries
#   ProgramData/Renvonix Design/<version>/Lang/   the English .resources (CommonAppData)
#   share/Renvonix Design/                        LocalApplicationData folder of the product
#   registry/             Mono's registry: HKLM\Software\Renvonix, Inc.\Renvonix Design\<version>
#                         with HomeDirectory = <run dir>/Home/ and HtmlDirectory = Home/html/
#                         (no splash pictures are shipped; the splash shows without them)
# and runs the exe with mono (MONO_IOMAP=all) on $DISPLAY, or under xvfb-run when there is none.
# Environment: RENVONIX_RUN_DIR, RENVONIX_CONFIGURATION (Debug), RENVONIX_NO_BUILD=1 (use the
# existing build in <run dir>/artifacts).
set -e
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN_DIR="${RENVONIX_RUN_DIR:-/tmp/renvonix-run}"
CONFIGURATION="${RENVONIX_CONFIGURATION:-Debug}"
ART="$RUN_DIR/artifacts"
VERSION=28.0.0.28089
mkdir -p "$RUN_DIR"
RUN_DIR="$(cd "$RUN_DIR" && pwd)"

build() {
  dotnet build "$ROOT/$1" -c "$CONFIGURATION" --artifacts-path "$ART" -nologo -v q -clp:NoSummary > "$RUN_DIR/build-$(basename "$1" .csproj).log" 2>&1
}
if [ "$RENVONIX_NO_BUILD" != 1 ]; then
  build RenvonixDesign/RenvonixDesign.csproj || { cat "$RUN_DIR/build-RenvonixDesign.log" >&2; exit 1; }
  build renvonix-core/renvonix-core.csproj || echo "start-launcher: renvonix-core does not build; starting without it (see $RUN_DIR/build-renvonix-core.log)" >&2
  build renvonix/renvonix.csproj || echo "start-launcher: renvonix does not build; starting without it (see $RUN_DIR/build-renvonix.log)" >&2
fi
CONF_DIR="$(echo "$CONFIGURATION" | tr A-Z a-z)"
EXE_OUT="$ART/bin/RenvonixDesign/$CONF_DIR"
[ -f "$EXE_OUT/RenvonixDesign.exe" ] || { echo "start-launcher: $EXE_OUT/RenvonixDesign.exe not built" >&2; exit 1; }

# Home/Program: the exe's output, then the DLL outputs (they carry the exe's references too).
HOME_DIR="$RUN_DIR/Home"
PROGRAM="$HOME_DIR/Program"
mkdir -p "$PROGRAM" "$HOME_DIR/html"
cp -a "$EXE_OUT/." "$PROGRAM/"
for part in renvonix-core renvonix; do
  out="$ART/bin/$part/$CONF_DIR"
  if [ -f "$out/$part.dll" ]; then
    for f in "$out"/*; do
      name="$(basename "$f")"
      [ "$name" = RenvonixDesign.exe ] || [ "$name" = RenvonixDesign.exe.config ] || cp -a "$f" "$PROGRAM/"
    done
  fi
done
# The symbol library that SymbolManager reads from the home folder.
[ -f "$PROGRAM/Symbols.sym" ] && cp "$PROGRAM/Symbols.sym" "$HOME_DIR/"

# CommonAppData (the ShFolder stand-in answers $PROGRAMDATA) with the Lang resources.
export PROGRAMDATA="$RUN_DIR/ProgramData"
LANG_DIR="$PROGRAMDATA/Renvonix Design/$VERSION/Lang"
mkdir -p "$LANG_DIR"
cp "$EXE_OUT/Lang/"*.resources "$LANG_DIR/"

# LocalApplicationData: Mono answers $XDG_DATA_HOME; the licence files go to "Renvonix Design".
export XDG_DATA_HOME="$RUN_DIR/share"
export LOCALAPPDATA="$XDG_DATA_HOME"
mkdir -p "$XDG_DATA_HOME/Renvonix Design"

# Mono's registry: the installer's HKLM values, written through Mono's own registry code.
export MONO_REGISTRY_PATH="$RUN_DIR/registry"
SETUP="$RUN_DIR/registry-setup.exe"
if [ ! -f "$SETUP" ]; then
  cat > "$RUN_DIR/registry-setup.cs" <<'EOF'
using Microsoft.Win32;
static class RegistrySetup
{
    // args: <version> <home directory ending in a separator>
    static void Main(string[] args)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Renvonix, Inc.\Renvonix Design\" + args[0]))
        {
            key.SetValue("HomeDirectory", args[1]);
            key.SetValue("HtmlDirectory", args[1] + "html" + System.IO.Path.DirectorySeparatorChar);
        }
    }
}
EOF
  mcs -nologo -out:"$SETUP" "$RUN_DIR/registry-setup.cs"
fi
mono "$SETUP" "$VERSION" "$HOME_DIR/"

export MONO_IOMAP=all
cd "$PROGRAM"
if [ -n "$DISPLAY" ]; then
  exec mono "$PROGRAM/RenvonixDesign.exe" "$@"
else
  exec xvfb-run -a mono "$PROGRAM/RenvonixDesign.exe" "$@"
fi
