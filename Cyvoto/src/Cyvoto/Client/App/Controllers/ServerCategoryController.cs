/*
 * Builds the server-category page. It loads the servers and the categories from the app service's
 * files, then files each server under every category whose id appears in that server's list. One
 * server can therefore show under several categories or under none.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using SolneNix.Services;
using Cyvoto.Client.App.Models;

namespace Cyvoto.Client.App.Controllers
{
	/// <summary>
	/// The server categories, each with the servers filed under it.
	/// </summary>
	public class ServerCategoryController : Controller
	{
		private readonly IAppService _appService;

		public ServerCategoryController(IAppService appService)
		{
			_appService = appService;
		}

		public IActionResult Index()
		{
			var servers = _appService.GetServerListFromFile();
			var model = _appService.GetServerCategoryListFromFile().Select(category => new ServerCategoryViewModel
			{
				Category = new CategoryViewModel { Id = category.Id, Name = category.Name },
				Servers = servers.Where(server => server.Categories.Any(c => c.Id == category.Id)).Select(server =>
				{
					var serverModel = new ServerEditViewModel();
					serverModel.MapFromDto(server);
					return serverModel;
				}).ToList()
			}).ToList();

			return View(model);
		}
	}
}
