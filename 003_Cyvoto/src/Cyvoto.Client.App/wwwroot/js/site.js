// The program's own script: the functions the views call and nothing else defines.

// The id of a widget made in a template, which holds one server's form at a time: the name as given.
function createComponentId(name) {
    return name;
}
