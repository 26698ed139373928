#version 300 es
// Colour images are shown as stored.
precision highp float;
uniform sampler2D ImageSampler;
in vec2 TexCoord;
out vec4 FragColor;

void main()
{
    FragColor = vec4(texture(ImageSampler, TexCoord).rgb, 1.0);
}
