/*
 * Serializable pair of a language name and a force flag.
 */
using System;


[Serializable]
public class SysLanguage {
	
	public string sysLanguage;																			// Language's name
	public bool force;
}
