/*
 * Plain record for one friend; division starts at 20 and registered false until SetFriendDivision
 * updates them.
 */
using UnityEngine;

public class FacebookFriendData
{
	public string id;
	public string name;
	public string img;
	public int status;
    public bool registered = false;
    public int division = 20;
    public FacebookFriendData() { }
	public override string ToString()
	{
		return "#" + id + "# " + name + " # " + division + " # " + status;
	}

}
