using UnityEngine;

/// <summary>
/// Language selection script should be attached to the language selection popup list.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			// Replaces the items set in the inspector. When knownLanguages is null, the list is
			// left as is.
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// UIPopupList.current is the list that raised the change.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
