/*
 * Plain data holder for a bundle's name, version and family.
 */
using UnityEngine;

public class BundleData
{
	public string name;
	public int version;
	public string family;

	public BundleData (){

	}
}
