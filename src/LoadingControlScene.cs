using UnityEngine;

/// <summary>
/// The online match's loading flags, set by the login when it resumes a match: vaoscene asks the
/// match scene to wait for its data, vaosceneluon to enter at once.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public static bool vaoscene = true;
	public static bool vaosceneluon = false;
}
