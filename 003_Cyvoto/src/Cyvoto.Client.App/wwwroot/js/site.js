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
