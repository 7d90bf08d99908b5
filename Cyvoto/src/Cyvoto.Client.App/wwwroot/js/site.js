// The program's own script: the functions the views call and nothing else defines.

// The id of a widget made in a template, which holds one server's form at a time: the name as given.
function createComponentId(name) {
    return name;
}

// The resource chosen in a grid: its page's cache id, its key and its type.
let selectedResource = null;

// A grid's focused row changed: remember the row and show its details beside the grid.
function focusedRow_Change(e) {
    const page = $(e.element).closest('[data-cache-id]');
    if (!e.row || !page.length) {
        return;
    }
    selectedResource = {
        pane: $(e.element).closest('.resource-data-grid').find('.resource-detail').first(),
        cacheId: page.data('cache-id'),
        key: e.row.key,
        fhirObjectType: page.data('resource-type')
    };
    showSelectedResource('/Home/GetSelectedResource');
}

// Posts the selected resource to the action and shows the answer in the details pane.
function showSelectedResource(url) {
    if (!selectedResource) {
        return;
    }
    const { pane, ...resource } = selectedResource;
    $.post(url, resource).done(html => pane.html(html)).fail(xhr => DevExpress.ui.notify(xhr.responseText || 'Unable to load the resource', 'error'));
}

function detailsButton_click() {
    showSelectedResource('/Home/GetSelectedResource');
}

function jsonButton_click() {
    showSelectedResource('/Home/GetSelectedResourceJson');
}

function backToQueryButton_click() {
    location.href = '/QueryResource/Index';
}

// A resource link in a resource's details: opens that resource.
function openResourceTab(type, id) {
    location.href = '/Home/LoadSingleResource?id=' + encodeURIComponent(id) + '&type=' + encodeURIComponent(type);
}

// The id box above a default query's grid: its answer takes the grid's place.
function idSearch_submit(form) {
    $.post(form.action, $(form).serialize())
        .done(html => $(form).closest('.resource-data-grid').replaceWith(html))
        .fail(xhr => DevExpress.ui.notify(xhr.responseText || 'Search failed', 'error'));
    return false;
}

// The version information (the expiry notice) in a popup.
function infoButton_click() {
    $.post('/Home/InfoPopup').done(html => {
        $('<div>').appendTo('body').dxPopup({
            title: 'Cyvoto',
            width: 500,
            height: 'auto',
            visible: true,
            showCloseButton: true,
            contentTemplate: () => html,
            onHidden: e => e.component.element().remove()
        });
    });
}

// The left panel: the tab chosen is stored, so the next page opens on it.
function leftPanelTab_click(e) {
    $.post('/Home/SetLeftPanelTabIndex', { index: e.itemIndex });
}

function validationSwitch_change(e) {
    $.post('/Home/SetValidationFlag', { validate: e.value });
}

// Electron's shell opens the page; without Electron nothing opens.
function helpButton_click() {
    $.post('/Home/NavigateToHelpExternalWebpage');
}

function forumButton_click() {
    $.post('/Home/NavigateToForumExternalWebpage');
}

// The saved-queries tree: its nodes as the server answers them, and the one chosen.
const rootNodeId = '00000000-0000-0000-0000-000000000000';
const folderNode = 0;
let queryNodes = [];
let selectedNodeId = null;

function selectedNode() {
    return queryNodes.find(n => n.id === selectedNodeId);
}

function siblingsOf(node) {
    return queryNodes.filter(n => (n.parentId || rootNodeId) === (node.parentId || rootNodeId)).sort((a, b) => a.position - b.position);
}

function drawQueryTree(nodes) {
    queryNodes = nodes;
    const selected = selectedNode();
    $('#query-node-name').dxTextBox('instance')?.option('value', selected ? selected.name : '');
    const tree = $('<div id="saved-queries-tree"></div>').replaceAll('#saved-queries-tree').dxTreeView({
        items: nodes.map(n => ({ ...n, parentId: n.parentId || rootNodeId })).sort((a, b) => a.position - b.position),
        dataStructure: 'plain',
        keyExpr: 'id',
        parentIdExpr: 'parentId',
        rootValue: rootNodeId,
        expandedExpr: 'expanded',
        itemTemplate: n => $('<span>').text(n.name || '(new)')
            .add(n.nodeType === folderNode ? $() : $('<a class="open-query">&#9654;</a>').attr('href', '/QueryResource/Index/' + n.id)),
        selectionMode: 'single',
        selectNodesRecursive: false,
        onItemClick: e => e.component.selectItem(e.itemData.id),
        onItemSelectionChanged: e => {
            if (e.node.selected || e.itemData.id === selectedNodeId) {
                selectedNodeId = e.node.selected ? e.itemData.id : null;
            }
            $('#query-node-name').dxTextBox('instance').option('value', selectedNode()?.name ?? '');
        },
        onItemExpanded: e => queryTreeAction('ChangeNodeExpandState', { nodeId: e.itemData.id, isExpanded: true }),
        onItemCollapsed: e => queryTreeAction('ChangeNodeExpandState', { nodeId: e.itemData.id, isExpanded: false })
    }).dxTreeView('instance');
    if (selected) {
        tree.selectItem(selected.id);
    }
}

// Posts a tree operation; the answer is the tree as it now stands, drawn with the node that
// choose picks from it (when given) as the chosen one.
function queryTreeAction(action, data, choose) {
    return $.post('/QueryCollection/' + action, data)
        .done(nodes => {
            if (choose) {
                selectedNodeId = choose(nodes);
            }
            drawQueryTree(nodes);
        })
        .fail(() => DevExpress.ui.notify('The saved queries could not be changed', 'warning'));
}

// A new node goes under the chosen folder (or beside the chosen query), and is chosen for naming.
function addQueryNode(nodeType) {
    const selected = selectedNode();
    const parentId = !selected ? null : selected.nodeType === folderNode ? selected.id : selected.parentId;
    const before = queryNodes.map(n => n.id);
    queryTreeAction('AddNode', { parentId: parentId === rootNodeId ? null : parentId, nodeType: nodeType },
        nodes => nodes.find(n => !before.includes(n.id))?.id ?? null)
        .done(() => $('#query-node-name').dxTextBox('instance').focus());
}

function newFolderButton_click() {
    addQueryNode(folderNode);
}

function newQueryButton_click() {
    addQueryNode(1);
}

function renameNodeButton_click() {
    const node = selectedNode();
    if (node) {
        const name = $('#query-node-name').dxTextBox('instance').option('text');
        queryTreeAction('ChangeNodeEditState', { nodeId: node.id, isEdit: true })
            .done(() => queryTreeAction('EditNode', { ...node, name: name }));
    }
}

function deleteNodeButton_click() {
    const node = selectedNode();
    if (node) {
        DevExpress.ui.dialog.confirm('Delete "' + node.name + '"?', 'Saved queries').done(yes => {
            if (yes) {
                selectedNodeId = null;
                queryTreeAction('DeleteNode', { nodeId: node.id });
            }
        });
    }
}

function duplicateNodeButton_click() {
    const node = selectedNode();
    if (node) {
        queryTreeAction('DuplicateNode', { nodeId: node.id, cloneDescendents: node.nodeType === folderNode });
    }
}

function moveQueryNode(step) {
    const node = selectedNode();
    if (node) {
        const siblings = siblingsOf(node);
        const position = siblings.indexOf(node) + step;
        if (position >= 0 && position < siblings.length) {
            queryTreeAction('ChangeNodePosition', { nodeId: node.id, position: position });
        }
    }
}

function moveNodeUpButton_click() {
    moveQueryNode(-1);
}

function moveNodeDownButton_click() {
    moveQueryNode(1);
}
