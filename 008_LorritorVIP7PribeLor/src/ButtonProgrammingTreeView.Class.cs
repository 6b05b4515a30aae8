#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.CoreServices.ElroZo.Logging;

#endregion

namespace Lorritor.VIP7.PribeLor
{
	#region Delegates
	/// <summary>
	/// Raised by the tree from GiveFeedback when the drop target reports a Copy effect. A drag
	/// starts only while at least one handler is attached.
	/// </summary>
	public delegate void DropTargetNotificationHandler();
	#endregion

	/// <summary>
	/// Summary description for ButtonProgrammingTreeView.
	/// </summary>
	public class ButtonProgrammingTreeView : TreeView
	{
		#region Members
		//----------------------------------------------------------
		private TreeNode m_SelectedNode;
		private ExtensionData treeExtensionData;
		private System.Windows.Forms.ImageList imageListDrag;
		private bool filterList = false;
		private LorritorPhoneType lorritorPhoneType = LorritorPhoneType.Unknown;
		private LorritorConsoleType lorritorConsoleType = LorritorConsoleType.Unknown;
		private PresenceManagement presenceManagement = null;
		private string acdAdminKey = "";
		private string acdLogOnOffPrefix = "";
		private string callFwdPrefix = "";
		private string extension = "";
		private TreeNode mainNode = null;
		private TreeNode coLinesNode = null;
		private TreeNode stationsNode = null;
		private TreeNode departmentsNode = null;
		private TreeNode guestMailboxesNode = null;
		private TreeNode broadcastNode = null;
		private TreeNode qaMailboxesNode = null;
		private TreeNode groupMailboxesNode = null;
		private TreeNode cascadeMailboxesNode = null;
		private TreeNode featureKeyNode = null;
		private TreeNode acdAdministratorNode = null;
		private TreeNode acdAgentOnOffNode = null;
		private TreeNode callForwardDestinationNode = null;
		private TreeNode callForwardUserExtensionNode = null;
		private TreeNode callForwardDepartmentNode = null;
		private TreeNode pageZoneNode = null;
		private TreeNode systemSpeedDialNode = null;
		private TreeNode virtualMailboxNode = null;
		private TreeNode virtualUserMailboxesNode = null;
		private TreeNode virtualGuestMailboxesNode = null;
		private TreeNode virtualQaMailboxesNode = null;
		private TreeNode virtualBroadcastNode = null;
		private TreeNode virtualGroupMailboxesNode = null;
		private TreeNode virtualCascadeMailboxesNode = null;
		private TreeNode clickedNode = null;
		private bool broadcastPage = false;
		private bool pageZone0 = false;
		private bool pageZone1 = false;
		private bool pageZone2 = false;
		private bool pageZone3 = false;
		private bool pageZone4 = false;
		private bool pageZone5 = false;
		private bool pageZone6 = false;
		private bool pageZone8 = false;
		private bool pageZone9 = false;
		private DSSButtonCtrl buttonCtrl = new DSSButtonCtrl(null, null);
		private bool multiSelect = false;
		/// <summary>
		/// Selection lives here rather than in the native TreeView, which is kept with no selected
		/// node. m_SelectedNode is the anchor used for Shift ranges and key moves, and selected
		/// nodes are shown only by painting their colors.
		/// </summary>
		private List<TreeNode> m_SelectedNodes = null;
		private ArrayList selectedButtons = new ArrayList();
		//----------------------------------------------------------
		#endregion

		#region Events
		//----------------------------------------------------------
		public event DropTargetNotificationHandler DropTargetNotification = null;
		//----------------------------------------------------------
		#endregion

		#region Contruction
		/// <summary>
		/// Standard constructor
		/// </summary>
		public ButtonProgrammingTreeView()
		{
			InitializeComponent();

			m_SelectedNodes = new List<TreeNode>();
			// This clears the native TreeView selection; this control tracks its own selection.
			base.SelectedNode = null;

			// Configure nodes only at run time
			if (!LorritorHelper.IsInDesignMode())
			{
				// The designer skips this, so no category nodes exist in design mode.
				ConfigureNodes();
			}
		}

		public ButtonProgrammingTreeView(System.ComponentModel.IContainer container)
		{
			///
			/// Required for windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();

			m_SelectedNodes = new List<TreeNode>();
			base.SelectedNode = null;

			// Configure nodes only at run time
			if(!LorritorHelper.IsInDesignMode())
			{
				ConfigureNodes();
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Resets the tree to match the features selected for this extension
		/// </summary>
		/// <param name="extensionData"></param>
		public void ResetTree(ExtensionData extensionData, Boolean filterListTemp)
		{
			// filterList must be set before ConfigureNodes, which decides from it whether to build
			// the virtual mailbox branch.
			filterList = filterListTemp;
			broadcastPage = extensionData.BroadcastPage;
			pageZone0 = extensionData.PageZone0;
			pageZone1 = extensionData.PageZone1;
			pageZone2 = extensionData.PageZone2;
			pageZone3 = extensionData.PageZone3;
			pageZone4 = extensionData.PageZone4;
			pageZone5 = extensionData.PageZone5;
			pageZone6 = extensionData.PageZone6;
			pageZone8 = extensionData.PageZone8;
			pageZone9 = extensionData.PageZone9;
			// This rebuilds an empty tree. Configure and PopulateNode must then be called again to
			// fill it.
			ConfigureNodes();
		}

		/// <summary>
		/// Configures the tree with needed information
		/// </summary>
		/// <param name="extensionData">Extension data</param>
		/// <param name="featureKeys">If true, the Caller ID and Loop Key feature keys are added</param>
		public void Configure(ExtensionData extensionData, bool featureKeys)
		{
			SystemConfig config = null;
			LorritorDSSKey lorritorDSSKey = null;

			// Configure appends keys to the feature key list and the CO lines. Calling it again
			// without ResetTree repeats those entries, and only the sub-category lists cleared
			// below start over.
			treeExtensionData = extensionData;

			// Get handle to configuration manager and get our configuration information
			config = extensionData.SystemConfig;

			// Populate the feature key nodes
			AddFeatureKey("Account Code", "AC #", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.AcctCode);

			// The Agent Wrap key is offered only for these VIP types, and only when no phone
			// console already holds one. Its code is this extension's number.
			if (extensionData.VipType == VipTypes.ACD_Supervisor || extensionData.VipType == VipTypes.ACD_Agent)
			{
				if (wrapKeyExist(extensionData) == false)
				{
					AddFeatureKey("Agent Wrap", "Agt Wrap", extensionData.Extension.ToString(), LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.AcdAgentWrap);
				}
			}

			AddFeatureKey("Background Announce", "Bkgd Annce", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.BackgroundAnnounce);

			//if not filtering the list add items specific to standard programming
			if (filterList == false)
			{
				//clear the nodes as we only want to include it once
				AcdAdministratorNode.Nodes.Clear();
				// The first access to these properties after ConfigureNodes creates the
				// sub-category nodes. They therefore sit in the feature key list after Background
				// Announce, and under filtering they are not created here.
				AcdAgentOnOffNode.Nodes.Clear();

				AddFeatureKey("Call Forward", "Call Fwd", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.CallForward);
				//clear the nodes as we only want to include it once
				CallForwardDestinationNode.Nodes.Clear();
				CallForwardUserExtensionNode.Nodes.Clear();
				CallForwardDepartmentNode.Nodes.Clear();

				AddFeatureKey("Call Forward No Answer", "Fwd No Ans", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.CallForwardNoAnswer);
			}

			if (featureKeys == true)
			{
				AddFeatureKey("Caller ID", "Caller ID", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.CallerId);
			}

			AddFeatureKey("Headset", "Headset", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.Headset);

			if (featureKeys == true)
			{
				AddFeatureKey("Loop Key", "Loop Key", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.LoopKey);
			}

			AddFeatureKey("Manual Day/Night Mode", "Day/Night", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.ManualDayNight);
			AddFeatureKey("Message Monitor", "Monitor", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.Monitor);
			AddFeatureKey("Overhead Paging", "OH Paging", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.OverHeadPage);
			AddFeatureKey("Override Ring", "OverrideRg", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.OverrideRing);

			//if not filtering the list add items specific to standard programming
			if (filterList == false)
			{
				// PageZoneNode is first touched just after this key, which places the Page Zone
				// sub-category right after Page.
				AddFeatureKey("Page", "Page", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone0);

				//clear the nodes as we only want to include it once
				PageZoneNode.Nodes.Clear();
			}

			AddFeatureKey("Personal Greeting 1", "PG 1", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PersonalGtg1);
			AddFeatureKey("Personal Greeting 2", "PG 2", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PersonalGtg2);
			AddFeatureKey("Personal Greeting 3", "PG 3", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PersonalGtg3);

			//if not filtering the list add items specific to standard programming
			if (filterList == false)
			{
				AddFeatureKey("Video Adaptor Number", "VA #", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.VideoAdaptor);
			}

			AddFeatureKey("Quick Page", "Quick Page", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.QuickPage);
			AddFeatureKey("Quick Switch", "Qk Switch", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.QuickSwitch);
			AddFeatureKey("Service Observe", "Svc Ob", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.ServiceObserve);
			AddFeatureKey("Virtual Answer Key 1", "Virt Ans 1", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.VirtualAnswer1);
			AddFeatureKey("Virtual Answer Key 2", "Virt Ans 2", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.VirtualAnswer2);

			// We use this prefix now to tell us if we are an ACD admin 
			this.acdAdminKey = config.NumberingPlan.AcdAdmin.ToString();
			this.acdLogOnOffPrefix = config.NumberingPlan.LogOnAcdPrefix.ToString();
			this.callFwdPrefix = config.NumberingPlan.CallForward.ToString();

			AddFeatureKey("Door Unlock", "Door Unlock", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.DoorUnlock);

			// The range is inclusive; for example, a start of 1 and an end of 4 gives four CO line
			// keys. If the start is above the end, no CO lines are listed.
			for (int i = config.NumberingPlan.CoLineStart; i <= config.NumberingPlan.CoLineEnd; i++)
			{
				lorritorDSSKey = new LorritorDSSKey("COLine " + i.ToString(), i.ToString(), LorritorDssKeyType.COLine, LorritorFeatureKeyType.None);
				CoLinesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			}

			lorritorDSSKey = new LorritorDSSKey("Broadcast MB", config.NumberingPlan.Broadcast.ToString(), LorritorDssKeyType.BroadcastMailBox, LorritorFeatureKeyType.None);
			// Broadcast Mailbox is the only category header that carries its own key, so the
			// header itself is what gets dragged.
			BroadcastNode.Tag = lorritorDSSKey;
			lorritorDSSKey = new LorritorDSSKey(config.NumberingPlan.Broadcast.ToString(), config.NumberingPlan.Broadcast.ToString(), LorritorDssKeyType.VirtualBroadcastMailBox, LorritorFeatureKeyType.None, true);

			// Make sure not to add to virtual node if just filtered list
			if (filterList == false)
			{
				// The virtual broadcast key is built in both modes but attached only when not
				// filtering.
				VirtualBroadcastNode.Tag = lorritorDSSKey;
			}

			int pageStart = 0;
			this.extension = config.Extension.ToString();
			pageStart = config.NumberingPlan.PageStart;

			//if not filtering the list add items specific to standard programming
			if (filterList == false)
			{
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 1", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone1);
			lorritorDSSKey.Title = "Page Zone 1";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 2", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone2);
			lorritorDSSKey.Title = "Page Zone 2";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 3", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone3);
			lorritorDSSKey.Title = "Page Zone 3";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 4", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone4);
			lorritorDSSKey.Title = "Page Zone 4";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 5", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone5);
			lorritorDSSKey.Title = "Page Zone 5";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 6", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone6);
			lorritorDSSKey.Title = "Page Zone 6";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 8", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone8);
			lorritorDSSKey.Title = "Page Zone 8";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			lorritorDSSKey = new LorritorDSSKey("Pg Zone 9", "", LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.PageZone9);
			lorritorDSSKey.Title = "Page Zone 9";
			PageZoneNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
			}
		}

		/// <summary>
		/// Populates the nodes from the dynamic list rows.
		/// </summary>
		/// <param name="dlRows">An ArrayList of dynamic list rows.</param>
		public void PopulateNode(ArrayList dlRows)
		{
			LorritorDSSKey lorritorDSSKey = null;
			bool bColorChange = true;
			foreach (Object rowObject in dlRows)
			{
				// Matching is on the exact runtime type, so subclasses of these row types and any
				// other row types are ignored.
				if (rowObject.GetType() == typeof(ExtensionDynamicListRow))
				{
					ExtensionDynamicListRow extensionRow = (ExtensionDynamicListRow)rowObject;
					// All station nodes come from AddTreeNodeForKey, so every child has a Tag and
					// the compare above can call Tag.ToString().
					lorritorDSSKey = new LorritorDSSKey(extensionRow.Name, extensionRow.Extension, LorritorDssKeyType.Extension, LorritorFeatureKeyType.None);

					// Insert the stations in order
					int iIndex = 0;
					// Stations are kept sorted by the lowercased display text with a linear scan.
					// The scan stops only at a strictly greater entry, so equal names keep their
					// arrival order. For example, inserting "bob" among "alice" and "carl" gives
					// index 1. The other categories keep row order.
					string sNewName = lorritorDSSKey.ToString().ToLower();

					// For each node...
					foreach (TreeNode node in StationsNode.Nodes)
					{
						// Check where we should be...
						if (string.Compare(node.Tag.ToString().ToLower(), sNewName) > 0)
						{
							break;
						}

						iIndex++;
					}

					// Add the node at the calculated index...
					StationsNode.Nodes.Insert(iIndex, AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
					    lorritorDSSKey = new LorritorDSSKey(extensionRow.Name, extensionRow.Extension, 
						                          LorritorDssKeyType.VirtualUserMailBox, LorritorFeatureKeyType.None, true);
					// The trailing true marks the virtual variant of the key. The same flag is
					// passed for every virtual mailbox key built here.
					VirtualUserMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				    }

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
					// Add call forward node to user extension
					lorritorDSSKey = new LorritorDSSKey("CFWD " + extensionRow.Name, extensionRow.Extension, LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.CallForward);
					lorritorDSSKey.Title = extensionRow.Name;
					CallForwardUserExtensionNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				    }
				}
				else if (rowObject.GetType() == typeof(DepartmentDynamicListRow))
				{
					DepartmentDynamicListRow departmentRow = (DepartmentDynamicListRow)rowObject;
					lorritorDSSKey = new LorritorDSSKey(departmentRow.Name, departmentRow.Department, LorritorDssKeyType.Department, LorritorFeatureKeyType.None);
					DepartmentsNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
					// Add call forward node to department extension
					lorritorDSSKey = new LorritorDSSKey("CFWD " + departmentRow.Name, departmentRow.Department, LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.CallForward);
					lorritorDSSKey.Title = departmentRow.Name;
					CallForwardDepartmentNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
					}

					// Add Department on/off to appropriate nodes
					if (departmentRow.LorritorDepartmentType == LorritorDepartmentType.ACD)
					{
						// This reads treeExtensionData, so Configure must be called before
						// PopulateNode when department rows are present.
						if (treeExtensionData.VipType == VipTypes.ACD_Supervisor ||
							treeExtensionData.VipType == VipTypes.ACD_Agent)
						{
							// AcdDeptOnOffNode returns the same node as AcdAgentOnOffNode, so
							// department log on/off keys are listed under ACD Agent Log On/Off.
							// They are added whether or not the list is filtered.
							lorritorDSSKey = new LorritorDSSKey("Dept " + departmentRow.Department, departmentRow.Department,
								LorritorDssKeyType.FeatureKey, LorritorFeatureKeyType.AcdLogOnOff);
							//add departments on this node no matter the level if ACD Administration Enabled
							AcdDeptOnOffNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
						}
					}
				}
				else if (rowObject.GetType() == typeof(GuestInfoMailBoxDynamicListRow))
				{
					GuestInfoMailBoxDynamicListRow guestInfoMailbox = (GuestInfoMailBoxDynamicListRow)rowObject;
					lorritorDSSKey = new LorritorDSSKey(guestInfoMailbox.Name, guestInfoMailbox.Extension, LorritorDssKeyType.GuestInfoMailBox, LorritorFeatureKeyType.None);
					GuestMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
						lorritorDSSKey = new LorritorDSSKey(guestInfoMailbox.Name, guestInfoMailbox.Extension, 
							                      LorritorDssKeyType.VirtualGuestMailBox, LorritorFeatureKeyType.None, true);
					VirtualGuestMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				    }
				}
				else if (rowObject.GetType() == typeof(GroupMailboxDynamicListRow))
				{
					if (bColorChange == false)
					{
					GroupMailboxDynamicListRow groupInfoMailbox = (GroupMailboxDynamicListRow)rowObject;
						lorritorDSSKey = new LorritorDSSKey(groupInfoMailbox.Name, groupInfoMailbox.Extension, LorritorDssKeyType.GroupMailBox, LorritorFeatureKeyType.None);
					GroupMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
							lorritorDSSKey = new LorritorDSSKey(groupInfoMailbox.Name, groupInfoMailbox.Extension, 
								                      LorritorDssKeyType.VirtualGroupsMailBox, LorritorFeatureKeyType.None, true);
					VirtualGroupMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				        }
				    }
				}
				else if (rowObject.GetType() == typeof(CascadeMailBoxDynamicListRow))
				{
					CascadeMailBoxDynamicListRow cascadingMailbox = (CascadeMailBoxDynamicListRow)rowObject;
					lorritorDSSKey = new LorritorDSSKey(cascadingMailbox.Name, cascadingMailbox.Mailbox, LorritorDssKeyType.CascadeMailbox, LorritorFeatureKeyType.None);
					CascadeMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
						lorritorDSSKey = new LorritorDSSKey(cascadingMailbox.Name, cascadingMailbox.Mailbox, 
							                      LorritorDssKeyType.VirtualCascadeMailBox, LorritorFeatureKeyType.None, true);
					VirtualCascadeMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				    }
				}
				else if (rowObject.GetType() == typeof(QaMailBoxDynamicListRow))
				{
					QaMailBoxDynamicListRow qaMailbox = (QaMailBoxDynamicListRow)rowObject;
					lorritorDSSKey = new LorritorDSSKey(qaMailbox.Name, qaMailbox.Extension, LorritorDssKeyType.QAMailBox, LorritorFeatureKeyType.None);
					QaMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));

					//if not filtering the list add items specific to standard programming
					if (filterList == false)
					{
							lorritorDSSKey = new LorritorDSSKey(qaMailbox.Name, qaMailbox.Extension, 
								                      LorritorDssKeyType.VirtualQAMailBox, LorritorFeatureKeyType.None, true);
					VirtualQaMailboxesNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				        }
				}
				else if (rowObject.GetType() == typeof(SpeedDialDynamicListRow))
				{
					SpeedDialDynamicListRow speedDial = (SpeedDialDynamicListRow)rowObject;
					lorritorDSSKey = new LorritorDSSKey(speedDial.Name, speedDial.Location, LorritorDssKeyType.SpeedDial, LorritorFeatureKeyType.None);
					SystemSpeedDialNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
				}
				
				// This flag is cleared after the first row of the list, whatever its type.
				bColorChange = false;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// LorritorPhone Feature that we are using
		/// </summary>
		public LorritorPhoneType LorritorPhoneType
		{
			get { return this.lorritorPhoneType; }
			set { this.lorritorPhoneType = value; }
		}

		/// <summary>
		/// LORRITOR console type
		/// </summary>
		public LorritorConsoleType LorritorConsoleType
		{
			get { return this.lorritorConsoleType; }
			set { this.lorritorConsoleType = value; }
		}

		/// <summary>
		/// If true, then we are in the Create page and need to filter the list
		/// </summary>
		public bool FilterList
		{
			get { return this.filterList; }
			set { filterList = value; }
		}

		/// <summary>
		/// The presence management data
		/// </summary>
		[Browsable(false)]
		public PresenceManagement PresenceManagement
		{
			get { return this.presenceManagement; }
			set { this.presenceManagement = value; }
		}

		/// <summary>
		/// The CO Lines Node
		/// </summary>
		[Browsable(false)]
		public TreeNode CoLinesNode
		{
			get
			{
				if (coLinesNode == null)
				{
					coLinesNode = new TreeNode("CO Lines");
					mainNode.Nodes.Add(coLinesNode);
				}
				return coLinesNode;
			}
		}
		
		/// <summary>
		/// The Stations Node
		/// </summary>
		[Browsable(false)]
		public TreeNode StationsNode
		{
			get
			{
				if (stationsNode == null)
				{
					stationsNode = new TreeNode("Stations");
					mainNode.Nodes.Add(stationsNode);
				}
				return stationsNode;
			}
		}
		
		/// <summary>
		/// The Departments Node
		/// </summary>
		[Browsable(false)]
		public TreeNode DepartmentsNode
		{
			get
			{
				if (departmentsNode == null)
				{
					departmentsNode = new TreeNode("Departments");
					mainNode.Nodes.Add(departmentsNode);
				}
				return departmentsNode;
			}
		}
		
		/// <summary>
		/// The Guest Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode GuestMailboxesNode
		{
			get
			{
				if (guestMailboxesNode == null)
				{
					guestMailboxesNode = new TreeNode("Guest Mailboxes");
					mainNode.Nodes.Add(guestMailboxesNode);
				}
				return guestMailboxesNode;
			}
		}
		
		/// <summary>
		/// The Broadcast Node
		/// </summary>
		[Browsable(false)]
		public TreeNode BroadcastNode
		{
			get
			{
				if (broadcastNode == null)
				{
					broadcastNode = new TreeNode("Broadcast Mailbox");
					mainNode.Nodes.Add(broadcastNode);
				}
				return broadcastNode;
			}
		}
		
		/// <summary>
		/// The Question and Answer Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode QaMailboxesNode
		{
			get
			{
				if (qaMailboxesNode == null)
				{
					qaMailboxesNode = new TreeNode("QA Mailboxes");
					mainNode.Nodes.Add(qaMailboxesNode);
				}
				return qaMailboxesNode;
			}
		}
		
		/// <summary>
		/// The Group Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode GroupMailboxesNode
		{
			get
			{
				if (groupMailboxesNode == null)
				{
					groupMailboxesNode = new TreeNode("Group Mailboxes");
					mainNode.Nodes.Add(groupMailboxesNode);
				}
				return groupMailboxesNode;
			}
		}
		
		/// <summary>
		/// The Cascade Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode CascadeMailboxesNode
		{
			get
			{
				if (cascadeMailboxesNode == null)
				{
					cascadeMailboxesNode = new TreeNode("Cascade Mailboxes");
					mainNode.Nodes.Add(cascadeMailboxesNode);
				}
				return cascadeMailboxesNode;
			}
		}
		
		/// <summary>
		/// The System Speed Dial Node
		/// </summary>
		[Browsable(false)]
		public TreeNode SystemSpeedDialNode
		{
			get
			{
				if (systemSpeedDialNode == null)
				{
					systemSpeedDialNode = new TreeNode("System Speed Dials");
					mainNode.Nodes.Add(systemSpeedDialNode);
				}
				return systemSpeedDialNode;
			}
		}
		
		/// <summary>
		/// The Feature Key Node
		/// </summary>
		[Browsable(false)]
		public TreeNode FeatureKeyNode
		{
			get
			{
				if (featureKeyNode == null)
				{
					featureKeyNode = new TreeNode("Feature Key Programming");
					mainNode.Nodes.Add(featureKeyNode);
				}
				return featureKeyNode;
			}
		}
		
		/// <summary>
		/// The Acd Administrator Node
		/// </summary>
		[Browsable(false)]
		public TreeNode AcdAdministratorNode
		{
			get
			{
				if (acdAdministratorNode == null)
				{
					acdAdministratorNode = new TreeNode("ACD Administrator");
					FeatureKeyNode.Nodes.Add(acdAdministratorNode);
				}
				return acdAdministratorNode;
			}
		}

		/// <summary>
		/// The Acd Agent Log On/Off Node
		/// </summary>
		[Browsable(false)]
		public TreeNode AcdAgentOnOffNode
		{
			get
			{
				if (acdAgentOnOffNode == null)
				{
					acdAgentOnOffNode = new TreeNode("ACD Agent Log On/Off");
					FeatureKeyNode.Nodes.Add(acdAgentOnOffNode);
				}
				return acdAgentOnOffNode;
			}
		}

		/// <summary>
		/// The Acd Department Log On/Off Node (shares the Acd Agent Log On/Off node)
		/// </summary>
		[Browsable(false)]
		public TreeNode AcdDeptOnOffNode
		{
			get
			{
				// This shares the acdAgentOnOffNode field, so whichever of the two getters runs
				// first creates the single node.
				if (acdAgentOnOffNode == null)
				{
					acdAgentOnOffNode = new TreeNode("ACD Agent Log On/Off");
					FeatureKeyNode.Nodes.Add(acdAgentOnOffNode);
				}
				return acdAgentOnOffNode;
			}
		}

		/// <summary>
		/// The Call Forward Destination Node
		/// </summary>
		[Browsable(false)]
		public TreeNode CallForwardDestinationNode
		{
			get
			{
				if (callForwardDestinationNode == null)
				{
					callForwardDestinationNode = new TreeNode("Call Forward Destination");
					FeatureKeyNode.Nodes.Add(callForwardDestinationNode);
				}
				return callForwardDestinationNode;
			}
		}

		/// <summary>
		/// The Call Forward User Extension Node
		/// </summary>
		[Browsable(false)]
		public TreeNode CallForwardUserExtensionNode
		{
			get
			{
				if (callForwardUserExtensionNode == null)
				{
					callForwardUserExtensionNode = new TreeNode("User Extension");
					CallForwardDestinationNode.Nodes.Add(callForwardUserExtensionNode);
				}
				return callForwardUserExtensionNode;
			}
		}

		/// <summary>
		/// The Call Forward Department Node
		/// </summary>
		[Browsable(false)]
		public TreeNode CallForwardDepartmentNode
		{
			get
			{
				if (callForwardDepartmentNode == null)
				{
					callForwardDepartmentNode = new TreeNode("Department");
					CallForwardDestinationNode.Nodes.Add(callForwardDepartmentNode);
				}
				return callForwardDepartmentNode;
			}
		}

		/// <summary>
		/// The Page Zone Node
		/// </summary>
		[Browsable(false)]
		public TreeNode PageZoneNode
		{
			get
			{
				if (pageZoneNode == null)
				{
					pageZoneNode = new TreeNode("Page Zone");
					FeatureKeyNode.Nodes.Add(pageZoneNode);
				}
				return pageZoneNode;
			}
		}

		/// <summary>
		/// The Virtual Mailbox Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualMailboxNode
		{
			get
			{
				if (virtualMailboxNode == null)
				{
					virtualMailboxNode = new TreeNode("Virtual Mailbox Programming");
					mainNode.Nodes.Add(virtualMailboxNode);
				}
				return virtualMailboxNode;
			}
		}

		/// <summary>
		/// The Virtual User Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualUserMailboxesNode
		{
			get
			{
				if (virtualUserMailboxesNode == null)
				{
					virtualUserMailboxesNode = new TreeNode("Virtual User Mailboxes");
					VirtualMailboxNode.Nodes.Add(virtualUserMailboxesNode);
				}
				return virtualUserMailboxesNode;
			}
		}

		/// <summary>
		/// The Virtual Guest Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualGuestMailboxesNode
		{
			get
			{
				if (virtualGuestMailboxesNode == null)
				{
					virtualGuestMailboxesNode = new TreeNode("Virtual Guest Mailboxes");
					VirtualMailboxNode.Nodes.Add(virtualGuestMailboxesNode);
				}
				return virtualGuestMailboxesNode;
			}
		}

		/// <summary>
		/// The Virtual Q&A Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualQaMailboxesNode
		{
			get
			{
				if (virtualQaMailboxesNode == null)
				{
					virtualQaMailboxesNode = new TreeNode("Virtual Q&A Mailboxes");
					VirtualMailboxNode.Nodes.Add(virtualQaMailboxesNode);
				}
				return virtualQaMailboxesNode;
			}
		}

		/// <summary>
		/// The Virtual Group Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualGroupMailboxesNode
		{
			get
			{
				if (virtualGroupMailboxesNode == null)
				{
					virtualGroupMailboxesNode = new TreeNode("Virtual Group Mailboxes");
					VirtualMailboxNode.Nodes.Add(virtualGroupMailboxesNode);
				}
				return virtualGroupMailboxesNode;
			}
		}

		/// <summary>
		/// The Virtual Cascade Mailboxes Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualCascadeMailboxesNode
		{
			get
			{
				if (virtualCascadeMailboxesNode == null)
				{
					virtualCascadeMailboxesNode = new TreeNode("Virtual Cascading Mailboxes");
					VirtualMailboxNode.Nodes.Add(virtualCascadeMailboxesNode);
				}
				return virtualCascadeMailboxesNode;
			}
		}

		/// <summary>
		/// The Virtual Broadcast Mailbox Node
		/// </summary>
		[Browsable(false)]
		public TreeNode VirtualBroadcastNode
		{
			get
			{
				if (virtualBroadcastNode == null)
				{
					virtualBroadcastNode = new TreeNode("Virtual Broadcast Mailbox");
					VirtualMailboxNode.Nodes.Add(virtualBroadcastNode);
				}
				return virtualBroadcastNode;
			}
		}

		/// <summary>
		/// Method to set whether multi select is enabled
		/// </summary>
		/// <param name="selectMulti">Boolean</param>
		public void SetMultiSelect(bool selectMulti)
		{
			multiSelect = selectMulti;
		}

		/// <summary>
		/// Method to check whether multi select is enabled
		/// </summary>
		/// <returns></returns>
		public bool GetMultiSelect()
		{
			return multiSelect;
		}

		/// <summary>
		/// Property for setting and getting the currently clicked node
		/// </summary>
		public TreeNode ClickedNode
		{
			get { return clickedNode; }
			set{ clickedNode = value; }
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Called when a drag happens
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Get the drag node
			TreeNode nodeDrag = (TreeNode)e.Item;

			// Get the default offset and trap on too wide
			if (e.Button == MouseButtons.Left && nodeDrag.Tag != null && DropTargetNotification != null)
			{
				// Create the image to show the user..
				// need to have drag image dim equal or less than 256 (width)...
				Int32 imageWidth = nodeDrag.Bounds.Size.Width + Indent;

				// For example, a node 240 pixels wide plus an Indent of 19 gives 259, which is
				// capped to 255.
				if (imageWidth > 255)
				{
					imageWidth = 255;
				}
				
				// After the clear, the image just added is at index 0, which is the index
				// BeginDrag uses.
				this.imageListDrag.Images.Clear();
				this.imageListDrag.ImageSize = new Size(imageWidth, nodeDrag.Bounds.Height);

				// What point was clicked on the node?
				Point posNode = PointToClient(Control.MousePosition);

				if (m_SelectedNodes.Count == 1)
				{
					this.SelectedNode = nodeDrag;
					Bitmap bmp = this.buttonCtrl.GetButtonImage(lorritorPhoneType, (LorritorDSSKey)nodeDrag.Tag, false, false, lorritorConsoleType != LorritorConsoleType.Unknown);
					// The list is sized to the bitmap before Add, so the drag image is not scaled
					// to the earlier size.
					this.imageListDrag.ImageSize = new Size(bmp.Width, bmp.Height);
					this.imageListDrag.Images.Add(bmp);
					// The hotspot x is Indent plus half the bitmap width; for example, 19 + 80 / 2
					// = 59. The hotspot y is the cursor's offset within the node row.
					int iLeft = Indent + (bmp.Width / 2);
					int iTop = (posNode.Y - nodeDrag.Bounds.Top);
					// DoDragDrop blocks until the drop finishes, and EndDrag runs only when
					// BeginDrag succeeded. A failed BeginDrag means no drag takes place.
					if (DragHelper.ImageList_BeginDrag(this.imageListDrag.Handle, 0, iLeft, iTop))
					{
						DoDragDrop(nodeDrag.Tag, DragDropEffects.Copy);  
						DragHelper.ImageList_EndDrag();
					}
				}
				else if (m_SelectedNodes.Count > 1)
				{
		            // The multi-selection image is a fixed 65 by 30 pixel caption, whatever the
		            // number of nodes.
		            Bitmap size = new Bitmap(65, 30);
					Graphics size_gr = Graphics.FromImage(size);
					size_gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                 
					StringAlignment alignment = StringAlignment.Center;
					StringAlignment lineAlignment = StringAlignment.Near;

					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = alignment;
					stringFormat.LineAlignment = lineAlignment;
					stringFormat.Trimming = StringTrimming.Character;

					Color fontColor = Color.Black;
					Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
					Font font = new Font("Microsoft Sans Serif", 9.5f, FontStyle.Bold);

					size_gr.FillRectangle(new SolidBrush(Color.White), 0, 0, size.Width, size.Height);
					size_gr.DrawString("Multiple\nSelections", font, new SolidBrush(fontColor), rect, stringFormat);
				
					// The hotspot is the bottom-right corner, so the caption sits above and to the
					// left of the cursor.
					Int32 iLeft = size.Width;
					Int32 iTop = size.Height;
					this.imageListDrag.ImageSize = new Size(size.Width, size.Height);
					this.imageListDrag.Images.Add(size);

					// Copy SelectedNodes to moving ArrayList for ease of use
					selectedButtons.Clear();
					// The payload is one ArrayList instance that is reused on every drag, so a
					// drop target that keeps it must copy it. Items follow selection order. Only
					// the dragged node's Tag is checked, so a selected category header adds a null
					// entry.
					foreach(TreeNode tn in m_SelectedNodes)
					{
						selectedButtons.Add(tn.Tag);
					}
					
					if (DragHelper.ImageList_BeginDrag(this.imageListDrag.Handle, 0, iLeft, iTop))
					{
						// Pass the ArrayList on with the DoDrag
						DoDragDrop(selectedButtons, DragDropEffects.Copy);
						DragHelper.ImageList_EndDrag();
					}
				}
			}
		}
		/// <summary>
		/// Called when a drag enters a control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragHelper.ImageList_DragEnter(this.Handle, e.X - this.Left, e.Y - this.Top);			
		}
		/// <summary>
		/// Called when a drag is over a control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Convert the mouse co-ords into the view co-ords
			Point PT = PointToClient(new Point(e.X, e.Y));

			DragHelper.ImageList_DragMove(PT.X - this.Left, PT.Y );

			// The tree never accepts a drop, so entries dragged back onto it are not copied.
			e.Effect = DragDropEffects.None;
		}
		/// <summary>
		/// Called when a drag leaves a control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_DragLeave(object sender, System.EventArgs e)
		{
			// Tell the API that the drag items have exited our space
			DragHelper.ImageList_DragLeave(this.Handle);
		}
		/// <summary>
		/// Called when a drop occurs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Tell the API that the drag items have exited our space
			DragHelper.ImageList_DragLeave(this.Handle);
		}
		/// <summary>
		/// Called when feedback on a drag and drop is desired
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonProgrammingTreeView_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			// DropTargetNotification is raised only for a Copy effect, which is the only effect
			// DoDragDrop offers.
			if (e.Effect == DragDropEffects.Copy)
			{
				// Update the feedback
				e.UseDefaultCursors = false;
                // The custom cursor applies only while the target reports Copy. Any other effect
                // goes back to the default drag cursors.
                this.Cursor = Cursors.Default;

				// When the selected item is dropped, this event gets fired...
				if (DropTargetNotification != null)
				{
					DropTargetNotification();
				}

			}
			else
			{
				e.UseDefaultCursors = true;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Helper for adding feature keys
		/// </summary>
		/// <param name="title"></param>
		/// <param name="name"></param>
		/// <param name="code"></param>
		/// <param name="lorritorDssKeyType"></param>
		/// <param name="lorritorFeatureKeyType"></param>
		private void AddFeatureKey(string title, string name, string code, LorritorDssKeyType lorritorDssKeyType, LorritorFeatureKeyType lorritorFeatureKeyType)
		{
			LorritorDSSKey lorritorDSSKey = null;
			lorritorDSSKey = new LorritorDSSKey(name, code, lorritorDssKeyType, lorritorFeatureKeyType);
			lorritorDSSKey.Title = title;
			// This uses the field, not the FeatureKeyNode property, so ConfigureNodes must already
			// have run. It runs from the constructor only outside design mode.
			featureKeyNode.Nodes.Add(AddTreeNodeForKey(lorritorDSSKey));
		}

		/// <summary>
		/// Creates a tree node to hold the key info
		/// </summary>
		/// <param name="lorritorDSSKey"></param>
		/// <returns></returns>
		private TreeNode AddTreeNodeForKey(LorritorDSSKey lorritorDSSKey)
		{
			// The node text and the value used for station sorting both come from the key's
			// ToString.
			TreeNode node = new TreeNode(lorritorDSSKey.ToString());
			node.Tag = lorritorDSSKey;
			return node;
		}

		/// <summary>
		/// Resets the nodes in the tree
		/// </summary>
		private void ConfigureNodes()
		{

			// Clearing Nodes detaches every category node. The fields are set to null below so
			// that the lazy getters build new nodes under the new root instead of returning
			// detached ones.
			this.Nodes.Clear();
			// mainNode must exist before any category getter runs, because each getter adds its
			// new node to mainNode.
			this.mainNode = this.Nodes.Add("Button Programming");

			this.coLinesNode = null;
			this.stationsNode = null;
			this.departmentsNode = null;
			this.guestMailboxesNode = null;
			this.broadcastNode = null;
			this.qaMailboxesNode = null;
			this.groupMailboxesNode = null;
			this.cascadeMailboxesNode = null;

			this.featureKeyNode = null;
			this.acdAdministratorNode = null;
			this.acdAgentOnOffNode = null;
			this.callForwardDestinationNode = null;
			this.callForwardUserExtensionNode = null;
			this.callForwardDepartmentNode = null;
			this.pageZoneNode = null;

			this.systemSpeedDialNode = null;

			this.virtualMailboxNode = null;
			this.virtualUserMailboxesNode = null;
			this.virtualGuestMailboxesNode = null;
			this.virtualQaMailboxesNode = null;
			this.virtualBroadcastNode = null;
			this.virtualGroupMailboxesNode = null;
			this.virtualCascadeMailboxesNode = null; 

			// Clear all nodes
			CoLinesNode.Nodes.Clear();
			// These getter calls create the categories under the root, and their order fixes the
			// order the categories appear in.
			StationsNode.Nodes.Clear();
			DepartmentsNode.Nodes.Clear();
			GuestMailboxesNode.Nodes.Clear();
			BroadcastNode.Nodes.Clear();
			QaMailboxesNode.Nodes.Clear();
			GroupMailboxesNode.Nodes.Clear();
			CascadeMailboxesNode.Nodes.Clear();
			FeatureKeyNode.Nodes.Clear();
			SystemSpeedDialNode.Nodes.Clear();

			//if not filtering the list add items specific to standard programming
			if (filterList == false)
			{
			// The virtual mailbox branch is built only when not filtering. With filterList true
			// these fields stay null, and Configure and PopulateNode skip them on the same
			// condition.
			VirtualMailboxNode.Nodes.Clear();
			VirtualUserMailboxesNode.Nodes.Clear();
			VirtualGuestMailboxesNode.Nodes.Clear();
			VirtualQaMailboxesNode.Nodes.Clear();
			VirtualBroadcastNode.Nodes.Clear();
			VirtualGroupMailboxesNode.Nodes.Clear();
			VirtualCascadeMailboxesNode.Nodes.Clear();
			}

			// Expand the root node
			mainNode.Expand();
		}

		/// <summary>
		/// Checks to see if the extension already has an agent wrap key
		/// </summary>
		/// <param name="extentionData"></param>
		/// <returns></returns>
		private bool wrapKeyExist(ExtensionData extentionData)
		{
			// Loop through all consoles
			foreach (LorritorKeysConsolePage lorritorKeysConsole in extentionData.LorritorKeysConsoles.LorritorConsolesList)
			{
				// We are interested in only the phone consoles
				if (lorritorKeysConsole.OperatorConsole == false)
				{
					// Only non-operator consoles are searched, so a wrap key on an operator
					// console does not suppress the entry.
					foreach (LorritorDSSKey lorritorDSSKey in lorritorKeysConsole.LorritorKeysList)
					{
						if (lorritorDSSKey.LorritorFeatureKeyType == LorritorFeatureKeyType.AcdAgentWrap)
						{
							return true;
						}
					}
				}
			}

			// At the end....
			return false;
		}
		#endregion

		#region Selected Nodes Support
		//---------------------------------------------------------
		public List<TreeNode> SelectedNodes
		{
			get { return m_SelectedNodes; }
			set
			{
				// The last node in the given list becomes the anchor. A null value only clears the
				// selection.
				ClearSelectedNodes();
				if (value != null)
				{
					foreach (TreeNode node in value)
					{
						ToggleNode(node, true);
					}
				}
			}
		}

		/// <summary>
		/// Selected node
		/// </summary>
		new public TreeNode SelectedNode
		{
			get { return m_SelectedNode; }
			set
			{
				ClearSelectedNodes();
				if (value != null)
					SelectNode(value);
			}
		}
		
		/// <summary>
		/// Select it node on getting focus
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(System.EventArgs e)
		{
			try
			{
				// When focus arrives with nothing selected, the top visible node becomes selected
				// so the keys have an anchor.
				if (m_SelectedNode == null && this.TopNode != null)
				{
					ToggleNode(this.TopNode, true);
				}
				base.OnGotFocus (e);
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Do nothing, select on mouse up
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				// Suppress selection SelectedNode
				base.SelectedNode = null;

				TreeNode node = this.GetNodeAt(e.Location);

				if (node != null)
				{
					// For drag-n-drop
					this.clickedNode = node;	// Keep track of newly clicked node!  Used only for LorritorFeatureSelect drag-n-drop!

					// The hit area is the node's text bounds plus 10 pixels to the right. For
					// example, X 40 and Right 120 accept clicks at x 41 to 129. Clicks on the
					// indent or the expander only record clickedNode.
					int iX = node.Bounds.X;
					int iRight = node.Bounds.Right + 10;

					// Check where the user clicked.
					if (e.Location.X > iX && e.Location.X < iRight)
					{
                        // With no modifier, pressing on a node that is already selected does not
                        // change the selection. That lets a drag carry the whole multi-selection,
                        // and OnMouseUp then narrows the selection to this node if no drag
                        // happened.
                        if ((Control.ModifierKeys == Keys.None) && m_SelectedNodes.Contains(node))
							// Potential Drag-n-Drop operation, so don't select the node (yet)
							;
						else
							SelectNode(node);
					}
				}
				base.OnMouseDown (e);
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Select node on mouse up
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			try
			{
				TreeNode node = this.GetNodeAt(e.Location);
				if (node != null)
				{
					// This completes the click that OnMouseDown deferred. The same
					// text-plus-10-pixel hit area applies, so releasing on the expander or the
					// indent leaves the selection as it was.
					if (Control.ModifierKeys == Keys.None && m_SelectedNodes.Contains(node))
					{
						int iX = node.Bounds.X;
						int iRight = node.Bounds.Right + 10;
					    if (e.Location.X > iX && e.Location.X < iRight)
						{
							SelectNode(node);
						}
					}
				}

				base.OnMouseUp (e);
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
		}
		/// <summary>
		/// Select element being dragged if not already selected
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			try
			{
				TreeNode node = e.Item as TreeNode;
				if (node != null)
				{
					if (!m_SelectedNodes.Contains(node))
					{
						// This runs before base.OnItemDrag raises ItemDrag, so the drag handler
						// always finds the dragged node in the selection. Dragging from an
						// unselected node drops any existing multi-selection.
						SelectSingleNode(node);
						ToggleNode(node, true);
					}
				}
				base.OnItemDrag (e);
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}

		}

		/// <summary>
		/// Suppresses default selection behavior
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			try
			{
				// Suppress selection
				base.SelectedNode = null;
				// Cancelling the native select keeps the native highlight from competing with the
				// colors painted by ToggleNode.
				e.Cancel = true;
				base.OnBeforeSelect (e);
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
		}

		// Suppress selection
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			try
			{
				base.OnAfterSelect (e);

				// Suppress selection
				base.SelectedNode = null;
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
		}

		// Process global keys such as ctrl+A and cursor keys
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The base handler runs first. Pressing Shift alone returns before any selection
			// change, so holding it to extend a range does not move the anchor.
			base.OnKeyDown (e);

			if (e.KeyCode == Keys.ShiftKey)
				// SHIFT pressed alone, no other key
				return;

			// This is true only when Shift is the sole modifier. It picks the level-relative Home
			// and End moves below.
			bool bShift = (Control.ModifierKeys == Keys.Shift);
			try
			{
				if (m_SelectedNode == null && this.TopNode != null)
				{
					ToggleNode(this.TopNode, true);
				}

				if (m_SelectedNode == null)
				{
					return;
				}

				if (e.KeyCode == Keys.Left)
				{
					// Left collapses an expanded node that has children, and otherwise moves to
					// the parent.
					if (m_SelectedNode.IsExpanded && m_SelectedNode.Nodes.Count > 0)
					{
						m_SelectedNode.Collapse();
					}
					else if (m_SelectedNode.Parent != null)
					{
						SelectSingleNode(m_SelectedNode.Parent);
					}
				}
				else if (e.KeyCode == Keys.Right)
				{
					if (!m_SelectedNode.IsExpanded)
					{
						m_SelectedNode.Expand();
					}
					else
					{
						// For a node with no children, FirstNode is null and SelectSingleNode
						// ignores it.
						SelectSingleNode(m_SelectedNode.FirstNode);
					}
				}
				else if (e.KeyCode == Keys.Up)
				{
					if (m_SelectedNode.PrevVisibleNode != null)
						SelectNode(m_SelectedNode.PrevVisibleNode);
				}
				else if (e.KeyCode == Keys.Down)
				{
					if (m_SelectedNode.NextVisibleNode != null)
						SelectNode(m_SelectedNode.NextVisibleNode);
				} 
				else if (e.KeyCode == Keys.Home)
				{
					if (bShift)
					{
						// First node at this level
						if (m_SelectedNode.Parent == null)
						{
							if (this.Nodes.Count > 0)
							{
								SelectNode(this.Nodes[0]);
							}
						}
						else
						{
							SelectNode(m_SelectedNode.Parent.FirstNode);
						}
					}
					else
					{
						// Topmost node in view
						if (this.Nodes.Count > 0)
						{
							SelectSingleNode(this.Nodes[0]);
						}
					}
				}
				else if (e.KeyCode == Keys.End)
				{
					if (bShift)
					{
						// Last node at this level
						if (m_SelectedNode.Parent == null)
						{
							if (this.Nodes.Count > 0)
							{
								SelectNode(this.Nodes[this.Nodes.Count - 1]);
							}
						}
						else
						{
							SelectNode(m_SelectedNode.Parent.LastNode);
						}
					}
					else
					{
						// Bottom-most node that is visible
						if (this.Nodes.Count > 0)
						{
							// This walks down the last child of each expanded level under the
							// first root to reach the bottom-most visible node.
							TreeNode nodeLastRootChild = this.Nodes[0].LastNode;
							while (nodeLastRootChild.IsExpanded && nodeLastRootChild.LastNode != null)
							{
								nodeLastRootChild = nodeLastRootChild.LastNode;
							}
							SelectSingleNode(nodeLastRootChild);
						}
					}
				} 
				else if (e.KeyCode == Keys.PageUp)
				{
					// Last visible node
					int nNodesLeft = this.VisibleCount;
					// This moves up to VisibleCount visible nodes and stops at the top. For
					// example, with 12 rows in view and the anchor 5 rows down, the first node is
					// selected.
					TreeNode nodePrev = m_SelectedNode;
					
					while (nNodesLeft > 0 && nodePrev.PrevVisibleNode != null)
					{
						nodePrev = nodePrev.PrevVisibleNode;
						--nNodesLeft;
					}

					SelectSingleNode(nodePrev);
				}
				else if (e.KeyCode == Keys.PageDown)
				{
					// Last visible node
					int nNodesLeft = this.VisibleCount;
					TreeNode nodeNext = m_SelectedNode;
					
					while (nNodesLeft > 0 && nodeNext.NextVisibleNode != null)
					{
						nodeNext = nodeNext.NextVisibleNode;
						--nNodesLeft;
					}

					SelectSingleNode(nodeNext);
				}
				else
				{
					// Search for text
					string strLookFor = ((char)e.KeyValue).ToString();
					// KeyValue is the virtual-key code, so letter keys give uppercase characters;
					// for example, pressing S gives "S". The match is case-sensitive, starts after
					// the current node, covers only visible nodes and does not wrap.
					TreeNode nodePrev = m_SelectedNode;
					
					// Only keep looking if there are nodes after the previously found one
					while (nodePrev.NextVisibleNode != null)
					{
						nodePrev = nodePrev.NextVisibleNode;
						if (nodePrev.Text.StartsWith(strLookFor))
						{
							SelectSingleNode(nodePrev);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.OutputError(ex.Message + " - " + ex.StackTrace);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		// End of global events
		/// <summary>
		/// Select the specified node and deselect all other nodes
		/// </summary>
		/// <param name="node"></param>
		private void SelectNode(TreeNode node)
		{
			// Are we using multi-select?
			try
			{
				if (multiSelect)
				{
					this.BeginUpdate();
					if (m_SelectedNode == null || Control.ModifierKeys == Keys.Control)
					{
						ToggleNode(node, !m_SelectedNodes.Contains(node));
					}
					else if (Control.ModifierKeys == Keys.Shift)
					{
						// Select from m_SelectedNode to node
						TreeNode leftNode = m_SelectedNode;
						TreeNode rightNode = node;

						// For nodes under different parents, both are raised to the same level.
						// They then climb together until they share a parent, and those ancestors'
						// indexes decide which way to walk.
						if (leftNode.Parent != rightNode.Parent)
						{
							TreeNode leftAncestor = leftNode;
							TreeNode rightAncestor = rightNode;
							
							// Ensure that nodes at same level
							int nHighestLevel = Math.Min(leftAncestor.Level, rightAncestor.Level);
							while (leftAncestor.Level > nHighestLevel)
							{
								leftAncestor = leftAncestor.Parent;
							}
							while (rightAncestor.Level > nHighestLevel)
							{
								rightAncestor = rightAncestor.Parent;
							}

							// Loop until nodes are in a common parent
							while (leftAncestor.Parent != rightAncestor.Parent)
							{
								leftAncestor = leftAncestor.Parent;
								rightAncestor = rightAncestor.Parent;
							}
							
							// Now that cousins have been identified, compare their order
							if (leftAncestor.Index < rightAncestor.Index)
							{
								// The walk follows visible order only, so nodes inside collapsed
								// branches are not included. It stops at a null end if the target
								// is not reached. Nodes are added to the selection and none are
								// removed.
								while (leftNode != rightNode)
								{
									leftNode = leftNode.NextVisibleNode;
									if (leftNode == null)
										break;
									ToggleNode(leftNode, true);
								}
							}
							else if (leftAncestor.Index > rightAncestor.Index)
							{
								while (leftNode != rightNode)
								{
									leftNode = leftNode.PrevVisibleNode;
									if (leftNode == null)
										break;
									ToggleNode(leftNode, true);
								}
							}
							else
							{
								// When both sides share the same ancestor, one node lies above the
								// other in the same branch. The shallower node comes first in
								// visible order.
								if (leftNode.Level < rightNode.Level)
								{
									while (leftNode != rightNode)
									{
										leftNode = leftNode.NextVisibleNode;
										if (leftNode == null)
											break;
										ToggleNode(leftNode, true);
									}
								}
								else
								{
									while (leftNode != rightNode)
									{
										leftNode = leftNode.PrevVisibleNode;
										if (leftNode == null)
											break;
										ToggleNode(leftNode, true);
									}
								}
							}
						}
						else if (leftNode.Index < rightNode.Index)
						{
							while (leftNode != rightNode)
							{
								leftNode = leftNode.NextVisibleNode;
								if (leftNode == null)
									break;
								ToggleNode(leftNode, true);
							}
						}
						else if (leftNode.Index > rightNode.Index)
						{
							while (leftNode != rightNode)
							{
								leftNode = leftNode.PrevVisibleNode;
								if (leftNode == null)
									break;
								ToggleNode(leftNode, true);
							}
						}
					}
					else
					{
						// Select only node clicked on
						SelectSingleNode(node);
					}
					// The native selection is always cancelled, so AfterSelect is raised here by
					// hand to let subscribers see the new anchor.
					OnAfterSelect(new TreeViewEventArgs(m_SelectedNode));
				}
				else
				{
					// Select only node clicked on
					SelectSingleNode(node);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Clear all selected nodes
		/// </summary>
		private void ClearSelectedNodes()
		{
			//----------------------------------------------------------------
			try
			{
				// Reset color of all currently selected nodes
				foreach (TreeNode node in m_SelectedNodes)
				{
					node.BackColor = this.BackColor;
					node.ForeColor = this.ForeColor;
				}
			}
			finally
			{
				// The list and anchor are cleared even if restoring a node's colors throws.
				m_SelectedNodes.Clear();
				m_SelectedNode = null;
			}
		}

		/// <summary>
		/// Select a single node
		/// </summary>
		/// <param name="node"></param>
		private void SelectSingleNode(TreeNode node)
		{
			if (node == null)
				return;
			
			//----------------------------------------------------------------
			ClearSelectedNodes();
			ToggleNode(node, true);
			node.EnsureVisible();
		}

		/// <summary>
		/// Toggle a node
		/// </summary>
		/// <param name="node">either to select it or not</param>
		/// <param name="bSelectNode">Boolean - should we select it</param>
		private void ToggleNode(TreeNode node, bool bSelectNode)
		{
			if (bSelectNode == true)
			{
				// Every selected node becomes the anchor, so after a Shift range the anchor is the
				// far end of the range.
				m_SelectedNode = node;
				if (!m_SelectedNodes.Contains(node))
				{
					m_SelectedNodes.Add(node);
				}
				node.BackColor = SystemColors.Highlight;
				node.ForeColor = SystemColors.HighlightText;
			}
			else
			{
				// Deselecting leaves m_SelectedNode as it is, so the anchor may be a node that is
				// no longer in the list.
				m_SelectedNodes.Remove(node);
				node.BackColor = this.BackColor;
				node.ForeColor = this.ForeColor;
			}
		}
		//---------------------------------------------------------
		#endregion
		#region Dispose(bool disposing)

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();

			this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);

			this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
			this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ButtonProgrammingTreeView_ItemDrag);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ButtonProgrammingTreeView_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ButtonProgrammingTreeView_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.ButtonProgrammingTreeView_DragOver);
			this.DragLeave += new System.EventHandler(this.ButtonProgrammingTreeView_DragLeave);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ButtonProgrammingTreeView_GiveFeedback);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
