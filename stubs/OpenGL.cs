// Stand-in for the native OpenGL ES bridge the paint canvas talks to: it draws nothing, but keeps
// the linked programs, the program in use and each program's uniform values.
using System.Collections.Generic;
using UnityEngine;

public static class OpenGL
{
	public enum eGetPName
	{
		CurrentProgram
	}

	private static uint s_CurrentProgram;
	private static uint s_ProgramCount;
	private static readonly Dictionary<uint, Dictionary<string, Vector4>> s_Uniforms = new Dictionary<uint, Dictionary<string, Vector4>>();

	/// <summary>
	/// Forgets every program and uniform; the engine host calls it on reset.
	/// </summary>
	public static void Reset()
	{
		s_CurrentProgram = 0;
		s_ProgramCount = 0;
		s_Uniforms.Clear();
	}

	/// <summary>
	/// Links a program from its two sources and returns its id (never 0, which means no program).
	/// </summary>
	public static uint CreateProgram(string vertexSource, string fragmentSource)
	{
		return ++s_ProgramCount;
	}

	public static void GetIntegerv(eGetPName name, out int value)
	{
		value = (int)s_CurrentProgram;
	}

	public static void UseProgram(uint program)
	{
		s_CurrentProgram = program;
	}

	public static void Uniform4fv(uint program, string name, int count, Vector4 value)
	{
		if(!s_Uniforms.ContainsKey(program))
		{
			s_Uniforms[program] = new Dictionary<string, Vector4>();
		}
		s_Uniforms[program][name] = value;
	}

	public static Vector4 GetUniform4fv(uint program, string name)
	{
		return s_Uniforms[program][name];
	}
}
