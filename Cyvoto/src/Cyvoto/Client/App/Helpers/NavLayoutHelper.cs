/*
 * Keeps the navigation panel's state in static members that the whole process shares. These are
 * the list of every resource type, the recent resources and the validation flag read from
 * settings, and the saved-query tree. The settings-based values are read once, when the class is
 * first used, and change only when RefreshRecentResources or RefreshValidation re-reads settings.
 * SetQueryCollectionService must run before RefreshQueryTree, which reads the query collection
 * through that service and replaces QueryTreeNodes.
 */
using SolneNix.Common.Helpers;
using Cyvoto.Client.Services.Services;
using Cyvoto.Client.App.Models.Common;
using Cyvoto.Client.App.Models.Layout;

namespace Cyvoto.Client.App.Helpers
{
    public static class NavLayoutHelper
    {
        /// <summary>
        /// Stays null until SetQueryCollectionService is called, and RefreshQueryTree uses it
        /// without a null check.
        /// </summary>
        private static IQueryCollectionService _queryCollectionService;

        public static void SetQueryCollectionService(IQueryCollectionService queryCollectionService)
        {
            _queryCollectionService = queryCollectionService;
        }

        /// <summary>
        /// Built once; each Id is the 1-based position, so the third resource type gets Id 3.
        /// </summary>
        public static List<NavResourceViewModel> AllResources { get; } =
            ResourceTypesHelper.AllResourceType()
                .Select((t, ind) => new NavResourceViewModel()
                        {
                            Name = t,
                            Id = ind + 1 // sqlite autoincrement starts with 1
                        }
                    )
            .ToList();


        /// <summary>
        /// A null RecentResources setting yields an empty list rather than null.
        /// </summary>
        public static List<NavResourceViewModel> RecentResources { get; private set; } =
            SettingsHelper.GetSettings().RecentResources?
                .Select((resource, index) => new NavResourceViewModel()
                {
                    Name = resource,
                    Id = index + 1 // sqlite autoincrement starts with 1
                })
                .ToList()
                ?? new List<NavResourceViewModel>();

        public static bool PerformValidation { get; private set; } = SettingsHelper.GetSettings().ValidateResources;
        /// <summary>
        /// RefreshQueryTree assigns a new list instead of changing this one, so a caller holding
        /// the earlier list keeps the old nodes.
        /// </summary>
        public static List<NavQueryTreeNodeViewModel> QueryTreeNodes { get; set; } = new();

        public static List<NavQueryTreeNodeViewModel> RefreshQueryTree()
        {
            // _queryCollectionService is handed in at the start, through SetQueryCollectionService.
            var queryCollection = _queryCollectionService.ReadQueryCollection();
            QueryTreeNodes = queryCollection.SavedQueries.Select(node => new NavQueryTreeNodeViewModel()
                                            {
                                                Id = node.Id, 
                                                DateCreated = node.DateCreated, 
                                                DateModified = node.DateModified, 
                                                Expanded = node.Expanded, 
                                                IsEdit = node.IsEdit, 
                                                Name = node.Name, 
                                                NodeType = node.NodeType,
                                                Note = node.Note, 
                                                ParentId = node.ParentId, 
                                                Position = node.Position, 
                                                QueryString = node.QueryString, 
                                                ServerId = node.ServerId 
                                            }).ToList();
            return QueryTreeNodes;
        }

        public static void RefreshValidation()
        {
            PerformValidation = SettingsHelper.GetSettings().ValidateResources;
        }


        /// <summary>
        /// Ids are renumbered from 1 on every refresh, so an Id marks a place in the list, not a
        /// particular resource: if "Patient" moves from first to second, its Id goes from 1 to 2.
        /// </summary>
        public static void RefreshRecentResources()
        {
            RecentResources = SettingsHelper.GetSettings().RecentResources?
                .Select((resource, index) => new NavResourceViewModel()
                {
                    Name = resource,
                    Id = index + 1 // sqlite autoincrement starts with 1
                })
                .ToList() ?? new List<NavResourceViewModel>();
        }
    }
}
