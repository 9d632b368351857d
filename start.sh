#!/usr/bin/env bash
# Starts the program. For now: the command launcher runs an example command list
# (copy a folder, zip it, unzip the zip, delete the zip) in a new temp folder.
set -euo pipefail
cd "$(dirname "$0")"
[ -f bin/CommandLauncher.exe ] || dotnet build Backend.sln -nologo -v q
work=$(mktemp -d)
mkdir -p "$work/source" && echo "hello" > "$work/source/hello.txt"
cat > "$work/commands.xml" <<XML
<?xml version="1.0" encoding="utf-16"?>
<CommandListHolder xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
  <Commands>
    <CommandTypeHolder><CommandType>CopyDirectory</CommandType><SourceFolder>$work/source</SourceFolder><DestinationFolder>$work/copy</DestinationFolder></CommandTypeHolder>
    <CommandTypeHolder><CommandType>Literal</CommandType><LiteralCommandFile>/usr/bin/env</LiteralCommandFile><LiteralCommandArguments>python3 -m zipfile -c $work/copy.zip $work/copy/hello.txt</LiteralCommandArguments><LiteralCommandWaitForExit>true</LiteralCommandWaitForExit></CommandTypeHolder>
    <CommandTypeHolder><CommandType>ExtractZipFileToDirectory</CommandType><Archive>$work/copy.zip</Archive><DestinationFolder>$work/unzipped</DestinationFolder></CommandTypeHolder>
    <CommandTypeHolder><CommandType>DeleteFile</CommandType><DestinationFolder>$work/copy.zip</DestinationFolder></CommandTypeHolder>
  </Commands>
</CommandListHolder>
XML
run=""; [ -n "${DISPLAY:-}" ] || run="xvfb-run -a"
$run mono bin/CommandLauncher.exe "$work/commands.xml" "$work"
find "$work" -type f
