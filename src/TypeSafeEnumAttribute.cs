using System;

/// <summary>
/// Marks a string field whose values are the names of a type-safe enum's constants.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TypeSafeEnumAttribute : Attribute
{
	public TypeSafeEnumAttribute(Type enumType)
	{
	}
}
