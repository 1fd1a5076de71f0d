#!/bin/sh
# Stand-in (Linux) for the server installer's Pdm_Delete_WindowsService.bat, which removes the
# Windows service "WelviZa": deletes the registration written by Pdm_Create_WindowsService.bat.
SCM="${SERVICECONTROL_HOME:-${XDG_DATA_HOME:-$HOME/.local/share}/ServiceControl}"
rm -f "$SCM/WelviZa/binPath" "$SCM/WelviZa/start"
rmdir "$SCM/WelviZa" 2>/dev/null
exit 0
