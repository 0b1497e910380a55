/*
 * Carries the display name, ability text and next-level text that the pet info methods fill.
 */
using UnityEngine;

public class PetInfos
{
		public string petName;
		public string petInfos;
		public string nextInfos;
}
