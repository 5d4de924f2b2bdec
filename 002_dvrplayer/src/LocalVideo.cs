/*
 * Record of a local video's id, title, path, size, icon, type and duration, all as strings.
 */
using UnityEngine;

public class LocalVideo    
{
	public string LocId { get; set; }
	public string LocTitle { get; set; }
	public string LocPath { get; set; }
	public string LocSize { get; set; }
	public string LocIconPath { get; set; }
	public string resourceType { get; set; }
	public string TimeDuration { get; set; }
}
