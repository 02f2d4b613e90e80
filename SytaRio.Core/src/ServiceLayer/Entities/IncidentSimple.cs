/*
 * Data holder for an incident's id and description text.
 */
using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
	public class IncidentSimple
	{
		public IncidentSimple()
		{
		}

		public String Description { get; set; }
		public String Id { get; set; }
	}
}
