using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;

public static class Extensions
{
	//Search for return type and parameter types (in order and with exact same count
	public static List<MethodInfo> GetMethods(this MonoBehaviour mb, System.Type returnType, System.Type[] paramTypes, BindingFlags flags)
	{
		// Return type must match exactly, not by assignability. A null paramTypes matches
		// parameterless methods only.
		return
			/* Use BindingFlags.Public | BindingFlags.Instance | BindingFlags.Instance to get public methods only
							 * and use BindingFlags.Instance only for the instance itself. Additional BindingFlags
							 * combinations available that you can look up in the docs.
							 */
			mb.GetType().GetMethods(flags)
					  /* Get only methods that have the specified return type and pake the resulting
					   * method group into an anonymous object containing the method itself and its parameters,
					   * since getting the parameters can be costly.
					   */
					  .Where(m => m.ReturnType == returnType)
					  .Select(m => new { m, Params = m.GetParameters() })
					  /* Filter them further by looking for methods that have no parameters if paramTypes is null or methods
					   * that have the same number and type of params.
					   */
					  .Where(x => paramTypes == null ? x.Params.Length == 0 : (x.Params.Length == paramTypes.Length && x.Params.Select(p => p.ParameterType).ToArray().IsEqualTo(paramTypes)))
					  // Return the method instead of the anonymous object.
					  .Select(x => x.m)
					  .ToList();
	}

	/// <summary>
	/// Collects from every MonoBehaviour on the object, so one method name can appear once per
	/// component.
	/// </summary>
	public static List<MethodInfo> GetMethods(this GameObject go, System.Type returnType, System.Type[] paramTypes, BindingFlags flags)
	{
		// Get all MonoBehaviours attached to the GameObject
		var behaviours = go.GetComponents<MonoBehaviour>();
		// Create a single list of methods for all MonoBehaviours
		var methods = new List<MethodInfo>();
		foreach (var mb in behaviours)
		{
			// Add to the method list returned by the extension method we created earlier for all the found MonoBehaviours
			methods.AddRange(mb.GetMethods(returnType, paramTypes, flags));
		}
		return methods;
	}

	//Check content and order of List for equality
	public static bool IsEqualTo<T>(this IList<T> list, IList<T> other)
	{
		// Compares element by element in order, so the same items in another order are unequal.
		// Throws if either list or an element of list is null.
		if (list.Count != other.Count) return false;
		//If lists are the same count we are okay, we'll determine if the content is in the same order and the type is the same.
		for (int i = 0, l = list.Count; i < l; i++)
			//If the are different rturn false, lists aren't the same otherwise keep going
			if (!list[i].Equals(other[i]))
				return false;
		//If we've got here then everything has pasted the test, lists are the same.
		return true;
	}

	/// <summary>
	/// Plays the clip backwards from its last frame; RestoreClip undoes this.
	/// </summary>
	public static AnimationState ReverseClip(this AnimationState anim){
		anim.speed = -1;
		anim.time = anim.length;
		return anim;
	}

	/// <summary>
	/// Forward from the first frame at normal speed.
	/// </summary>
	public static AnimationState RestoreClip(this AnimationState anim){
		anim.speed = 1;
		anim.time = 0;
		return anim;
	}
}
