#!/usr/bin/env bash
# Stand-in for the alarm service's phone book repair tool, which HealMDB starts as
# "<HealDBPath> -x <version>". It repairs nothing: it prints what it was asked and exits with 0
# when called with -x and a version, and with 1 (after a usage line) otherwise.
if [ "$1" = "-x" ] && [ -n "$2" ]; then
    echo "phone book repair stand-in: version $2"
    exit 0
fi
echo "usage: $0 -x <version>" >&2
exit 1
