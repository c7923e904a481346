#!/usr/bin/env bash
# Stand-in for the square-wave generator, a device: a pseudo-terminal linked at /dev/ttyUSB0,
# where the program's port list finds it, that prints every byte the program sends to it.
exec socat -u pty,raw,echo=0,link=/dev/ttyUSB0,ignoreeof STDOUT
