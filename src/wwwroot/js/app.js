// The browser functions the app invokes through IJSRuntime.

window.blazorCulture = {
    get: () => window.localStorage['BlazorCulture'],
    set: (value) => window.localStorage['BlazorCulture'] = value
};

window.getDimensions = () => ({ width: window.innerWidth, height: window.innerHeight });

// Ctrl+K (or Cmd+K) opens the global search overlay.
window.addGlobalSearchShortcut = (dotNetReference) => {
    document.addEventListener('keydown', (e) => {
        if ((e.ctrlKey || e.metaKey) && e.key.toLowerCase() === 'k') {
            e.preventDefault();
            dotNetReference.invokeMethodAsync('OnShowGlobalSearch');
        }
    });
};

// A click outside an open menu closes it.
const menuCloseListeners = {};
window.registerMenuCloseEventListener = (id, dotNetReference) => {
    const listener = (e) => {
        const menu = document.getElementById(id);
        // The menu's wrapper holds its toggler too, so the click that opens the menu does not close it again.
        if (menu && menu.dataset.visible === 'true' && !menu.parentElement.contains(e.target)) {
            menu.dataset.visible = 'false';
            dotNetReference.invokeMethodAsync('Menu.CloseMenu');
        }
    };
    menuCloseListeners[id] = listener;
    // Registered on the next tick, so the click that opened the menu does not close it again.
    setTimeout(() => document.addEventListener('click', listener), 0);
};
window.removeMenuCloseEventListener = (id) => {
    document.removeEventListener('click', menuCloseListeners[id]);
    delete menuCloseListeners[id];
};
window.openMenu = (id) => {
    const menu = document.getElementById(id);
    if (menu) menu.dataset.visible = 'true';
};

window.writeFile = (fileName, fileContent) => {
    const blob = new Blob([fileContent], { type: 'text/plain' });
    const url = window.URL.createObjectURL(blob);
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName;
    document.body.appendChild(a);
    a.click();
    window.URL.revokeObjectURL(url);
    document.body.removeChild(a);
};

// Copies the link to an entry of a page (e.g. a task) and tells whether it worked.
window.copyToClipboard = async (page, id) => {
    try {
        await navigator.clipboard.writeText(`${window.location.origin}/tasks/${page}?task=${id}`);
        return true;
    } catch {
        return false;
    }
};
