#version 300 es
// Stored value to modality value by slope and intercept, then through the window to gray;
// MONOCHROME1 (Monochrome 1.0) is inverted.
precision highp float;
precision highp usampler2D;
uniform usampler2D ImageSampler;
uniform float Monochrome;
uniform float WindowStart;
uniform float WindowWidth;
uniform float Intercept;
uniform float Slope;
in vec2 TexCoord;
out vec4 FragColor;

void main()
{
    float value = float(texture(ImageSampler, TexCoord).r) * Slope + Intercept;
    float gray = clamp((value - WindowStart) / WindowWidth, 0.0, 1.0);
    gray = mix(gray, 1.0 - gray, Monochrome);
    FragColor = vec4(gray, gray, gray, 1.0);
}
