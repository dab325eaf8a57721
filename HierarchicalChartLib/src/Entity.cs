using System;
namespace HierarchicalChartLib
{
	/// <summary>
	/// Represents common properties for all entites
	/// </summary>
	public abstract class Entity
	{
		protected Guid uid;
		public Guid UID{get{return uid;}set{uid=value;}}
		/// <summary>
		/// Each entity gets a fresh identifier on construction.
		/// </summary>
		public Entity()
		{
			uid = Guid.NewGuid();
		}
	}
}
