#!/bin/bash
# Builds the packages of the client stand-in (stubs/ClientApplication) for the update server
# stand-in (stubs/UpdateServer): one zip per package name given, into <root>/Download/Packages/,
# whose earlier zips are removed, so the server then holds exactly the packages given.
# A package name is <Package>_<Version>; the zip holds the package's files as they lie in the
# client folder:
#   Client_<n>  ClientApplication.exe, ClientApplication.exe.config
#   Scan_<n>    Scan/IxmelixScanTray.exe.config
#   Help_<n>    Help/Hilfe.txt
# Usage: stubs/make-packages.sh <root> Client_1 Help_1 Scan_1
set -e
root=$(mkdir -p "$1/Download/Packages" && cd "$1" && pwd)
shift
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/ClientApplication/ClientApplication.csproj" -v q -nologo > /dev/null
out=$here/ClientApplication/bin/Debug/net48
rm -f "$root/Download/Packages/"*.zip
for package in "$@"; do
  case ${package%_*} in
    Client) files="ClientApplication.exe ClientApplication.exe.config" ;;
    Scan) files="Scan/IxmelixScanTray.exe.config" ;;
    Help) files="Help/Hilfe.txt" ;;
    *) echo "Unknown package: $package" >&2; exit 1 ;;
  esac
  (cd "$out" && zip -q "$root/Download/Packages/$package.zip" $files)
done
ls "$root/Download/Packages"
