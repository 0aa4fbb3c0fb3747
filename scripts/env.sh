#!/bin/sh
# Sourced by test.sh and start.sh: the Debian packages, a display and the CUPS PDF printer.
PACKAGES="mono-complete xvfb cups printer-driver-cups-pdf poppler-utils zenity fontconfig fonts-noto-cjk fonts-ipafont-gothic x11-utils gcc libfontconfig-dev"
MISSING=""
for p in $PACKAGES; do
	dpkg -s "$p" >/dev/null 2>&1 || MISSING="$MISSING $p"
done
if [ -n "$MISSING" ]; then
	echo "installing:$MISSING"
	SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
	$SUDO apt-get update -q >/dev/null && DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -q $MISSING >/dev/null || exit 1
fi
export MONO_IOMAP=all
export FONTCONFIG_FILE="$(pwd)/scripts/fonts.conf"
if [ -z "$DISPLAY" ]; then
	export DISPLAY=:99
	xdpyinfo -display :99 >/dev/null 2>&1 || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi
# The printer: CUPS with the cups-pdf printer named PDF, which writes each job into ~/PDF.
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
	SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
	$SUDO cupsd >/dev/null 2>&1
	for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 1; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
	SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
	$SUDO lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E >/dev/null 2>&1
	$SUDO lpadmin -d PDF >/dev/null 2>&1
fi
