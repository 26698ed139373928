#!/bin/sh
# Makes the Resource class from Resources/ as the Android build does: Debian's aapt gives the ids,
# it takes only lower-case file names, and the class keeps the files' own names.
set -e
out="$1"
rm -rf "$out" && mkdir -p "$out/res" "$out/gen"
renames=""
for dir in Resources/*/; do
    kind=$(basename "$dir")
    mkdir -p "$out/res/$kind"
    for file in "$dir"*; do
        name=$(basename "$file")
        lower=$(echo "$name" | tr 'A-Z' 'a-z')
        cp "$file" "$out/res/$kind/$lower"
        if [ "$name" != "$lower" ]; then
            renames="$renames -e s/\\b${lower%.*}=/${name%.*}=/"
        fi
    done
done
aapt package -f -m -J "$out/gen" -M Properties/AndroidManifest.xml -S "$out/res" -I /usr/share/android-framework-res/framework-res.apk
{
    echo '[assembly: Android.Runtime.ResourceDesigner("Drasatix.Mobil.Resource", IsApplication = true)]'
    sed -E $renames \
        -e 's/^package .*;/namespace Drasatix.Mobil {/' \
        -e 's/public final class R /public partial class Resource /' \
        -e 's/class attr /class Attribute /;s/class bool /class Boolean /;s/class id /class Id /;s/class layout /class Layout /' \
        -e 's/class string /class String /;s/class style /class Style /;s/class drawable /class Drawable /;s/class color /class Color /' \
        -e 's/public static final class/public partial class/;s/public static final int/public const int/' \
        "$out/gen/com/simplex/drasatix/R.java"
    echo '}'
} > "$out/Resource.designer.cs"
