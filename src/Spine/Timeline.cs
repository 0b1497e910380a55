using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// Events firing between lastTime and time are appended to the list. alpha weights the result.
	/// </summary>
	public interface Timeline {
		/// <param name="time">The time within the timeline's duration.</param>
		/// <param name="alpha">0-1 value.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
	}
}
