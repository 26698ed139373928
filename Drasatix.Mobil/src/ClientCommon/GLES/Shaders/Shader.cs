/*
 * Wraps a GLES 3.0 shader program whose source a subclass supplies. The first Use calls the
 * subclass's Load to fill the vertex and fragment source strings, then Compile builds and links
 * them; later calls only bind the program. Compile reports a failed compile or link by throwing
 * with the GL info log. The location lookups ask GL about the linked program, so they belong after
 * Use.
 */
using OpenTK.Graphics.ES30;
using ProgramParameter = OpenTK.Graphics.ES30.GetProgramParameterName;
using System;

namespace Drasatix.Mobil.ClientCommon.GLES.Shaders
{
    public abstract class Shader
    {
        protected int GLProgram;
        protected int VertexShaderId;
        protected int FragmentShaderId;

        protected string VertexShaderCode;
        protected string FragmentShaderCode;

        /// <summary>
        /// Set only after Compile returns without throwing, so a failed build is retried, starting
        /// again from Load, on the next Use.
        /// </summary>
        protected bool IsCompiled;

        public abstract void Load();
        public void Use()
        {
            if (!IsCompiled)
            {
                Load();
                Compile();
                IsCompiled = true;
            }

            GL.UseProgram(GLProgram);
        }
        protected void Compile()
        {
            // The objects of an earlier failed try are deleted first (GL ignores the name 0).
            GL.DeleteProgram(GLProgram);
            GL.DeleteShader(VertexShaderId);
            GL.DeleteShader(FragmentShaderId);
            GLProgram = GL.CreateProgram();

            VertexShaderId = GL.CreateShader(ShaderType.VertexShader);
            GL.ShaderSource(VertexShaderId, VertexShaderCode);
            GL.CompileShader(VertexShaderId);

            GL.GetShader(VertexShaderId, ShaderParameter.CompileStatus, out var success);
            var info = GL.GetShaderInfoLog(VertexShaderId);

            // A zero compile status means failure; the info log read just above becomes the
            // exception message, and the fragment shader is never created.
            if (success == 0)
            {
                throw new Exception(info);
            }

            FragmentShaderId = GL.CreateShader(ShaderType.FragmentShader);
            GL.ShaderSource(FragmentShaderId, FragmentShaderCode);
            GL.CompileShader(FragmentShaderId);

            GL.GetShader(FragmentShaderId, ShaderParameter.CompileStatus, out success);
            info = GL.GetShaderInfoLog(FragmentShaderId);

            if (success == 0)
            {
                throw new Exception(info);
            }

            GL.AttachShader(GLProgram, VertexShaderId);
            GL.AttachShader(GLProgram, FragmentShaderId);
            GL.LinkProgram(GLProgram);

            // Linking can still fail, for example when the two stages disagree on their shared
            // variables.
            GL.GetProgram(GLProgram, ProgramParameter.LinkStatus, out success);
            info = GL.GetProgramInfoLog(GLProgram);

            if (success == 0)
            {
                throw new Exception(info);
            }
        }
        public int GetUniformLocation(string uniformName)
        {
            // GL returns -1 when the name is not an active uniform of the linked program.
            return GL.GetUniformLocation(GLProgram, uniformName);
        }
        public int GetAttribLocation(string attributeName)
        {
            return GL.GetAttribLocation(GLProgram, attributeName);
        }
    }
}
