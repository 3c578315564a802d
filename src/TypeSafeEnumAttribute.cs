using System;

/// <summary>
/// Marks a string field whose values are the names of a type-safe enum's constants.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TypeSafeEnumAttribute : Attribute
{
	public readonly Type m_EnumType;

	public TypeSafeEnumAttribute(Type enumType)
	{
		m_EnumType = enumType;
	}
}
