using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
{
	/// <summary>
	/// One department's row from the logged-in agents dynamic list, with its agents kept both as
	/// the raw string and split into items.
	/// </summary>
	public class AgentLoggedInDynamicListRow
	{
		//agents state list
		//department
		private string departments = "";
		//raw list
		private string	agentsRaw = "";
		//split list
		private System.Collections.ArrayList agentItems = new System.Collections.ArrayList();
		public AgentLoggedInDynamicListRow(DynamicListRow dlSource)
		{
			//create dynamic list row
			if(dlSource != null)
			{
				// The indexer throws if the source row lacks a DEPARTMENT or AGENTS key, so both
				// keys are required.
				departments = dlSource.DynamicListRowDataDictionary["DEPARTMENT"];
				agentsRaw = dlSource.DynamicListRowDataDictionary["AGENTS"];

				//split each agent
				string[] arrAgents = agentsRaw.Split('|');
				agentItems.Clear();
				foreach(string str in arrAgents)
				{
					agentItems.Add(str);
				}

			}
		}

		//need to override toString method to have any hope of displaying
		//these properly
		public override string ToString()
		{
			// Example: department "Sales" with agents "a|b" shows as "Sales - a|b".
			return departments+" - "+agentsRaw;
		}

		public string Department
		{
			get{ 
				return departments;
			}
			set{
				departments = value;
			}
		}

		public string AgentsRaw
		{
			get{
				return agentsRaw;
			}
			// Setting AgentsRaw does not re-split, so AgentItems keeps the list built in the
			// constructor.
			set{
				agentsRaw = value;
			}
		}

		public System.Collections.ArrayList AgentItems
		{
			get{ 
				return agentItems;
			}
		}

	}
}
