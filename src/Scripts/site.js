// The site's own script: what the views' scripts call.

// The popovers show the page's own forms and its data-URI photo, which Bootstrap's sanitizer would strip.
$.fn.popover.Constructor.DEFAULTS.sanitize = false;

$.fn.Disable = function () {
    return this.prop('disabled', true);
};

var Layout = {
    // Shows or hides the layout's loading indicator.
    Loading: function (show) {
        $('#layout-loading').toggle(show);
    },
    // Shows a message at the top of the page: kind 1 as a success, 0 as an error.
    ShowMainStatusMsg: function (kind, message) {
        $('#layout-status').removeClass('alert-success alert-danger')
            .addClass(kind == 1 ? 'alert-success' : 'alert-danger').text(message).show();
    }
};

var Common = {
    // The address of "Controller/Action" under the application's root.
    MakeUrl: function (path) {
        return _rootUrl + path;
    }
};

var Alert = {
    // Shows the message, then calls the callback.
    Error: function (message, callback) {
        alert(message);
        if (callback) callback();
    }
};
