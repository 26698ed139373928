#version 300 es
// Draws the image quad. The texture coordinate of each corner follows from its side of the
// quad's center; the first image row is at the top.
in vec2 in_Position;
uniform float CenterX;
uniform float CenterY;
out vec2 TexCoord;

void main()
{
    TexCoord = vec2(step(CenterX, in_Position.x), 1.0 - step(CenterY, in_Position.y));
    gl_Position = vec4(in_Position, 0.0, 1.0);
}
