/* The page's behaviour: the sections, the search, playing music and sending files with PUT. */

/* The page names its images under Music/img/; the server serves them under Music/*img/. */
(function () {
    var images = document.getElementsByTagName('img');
    for (var i = 0; i < images.length; i++) {
        var src = images[i].getAttribute('src') || '';
        var at = src.indexOf('Music/img/');
        if (at != -1)
            images[i].setAttribute('src', '/Music/*img/' + src.substring(at + 'Music/img/'.length));
    }
})();

/* The section whose title holds this caption: a click on the title opens or closes it. */
function secao(caption) {
    return {
        localize: function () {
            var titles = document.getElementsByClassName('txt_custon');
            for (var i = 0; i < titles.length; i++) {
                if (titles[i].textContent.indexOf(caption) != 0)
                    continue;
                var shadow = titles[i].parentNode.parentNode;
                var body = shadow.nextElementSibling;
                shadow.onclick = function () {
                    if (body) body.classList.toggle('closed');
                };
            }
            return this;
        }
    };
}

function carregarFiles(caption) { return secao(caption); }

/* Pictures open in full size; their thumbnails come from the server. */
function getMultiGaleria(caption) {
    var links = document.querySelectorAll('a[rel="img_view_8"]');
    for (var i = 0; i < links.length; i++) {
        var image = links[i].getElementsByTagName('img')[0];
        if (image) image.src = '/Aplication/*' + links[i].getAttribute('href');
    }
    return secao(caption);
}

/* A click on a song or video plays the shared file in the page. */
function getMultiMusica(caption) {
    var player = document.createElement('audio');
    player.controls = true;
    document.body.appendChild(player);
    var links = document.getElementsByClassName('musicPlay');
    for (var i = 0; i < links.length; i++) {
        links[i].onclick = function (e) {
            e.preventDefault();
            player.src = this.getAttribute('href').replace('Music/*', '');
            player.play();
        };
    }
    return secao(caption);
}

/* Shows only the items whose text holds what is typed in the search box. */
function autocompleta(input) {
    var text = input.value.toLowerCase();
    var items = document.querySelectorAll('.row a');
    for (var i = 0; i < items.length; i++)
        items[i].classList.toggle('oculto', text != '' && items[i].textContent.toLowerCase().indexOf(text) == -1 && (items[i].getAttribute('href') || '').toLowerCase().indexOf(text) == -1);
    document.getElementById('limpar1').classList.toggle('desativado', text == '');
}

function limparEscolha() {
    var search = document.getElementById('search');
    search.value = '';
    autocompleta(search);
}

/*
 * Sends each chosen file with PUT, one after the other. The request headers carry the name, the
 * size of all the files, their count and an id of this batch; the body is one part whose
 * Content-Type line holds the file name, followed by the file's bytes.
 */
function enviarArquivos(files, done) {
    var id = new Date().getTime() + '' + Math.floor(Math.random() * 100000);
    var total = 0;
    for (var i = 0; i < files.length; i++) total += files[i].size;
    var info = document.getElementById('info');
    function enviar(n) {
        if (n >= files.length) {
            if (done) done();
            return;
        }
        var file = files[n];
        var request = new XMLHttpRequest();
        request.open('PUT', '/upload', true);
        request.setRequestHeader('Content-Disposition', 'form-data; name="file"; path=' + encodeURIComponent(file.name));
        request.setRequestHeader('File-Size', total);
        request.setRequestHeader('Files-Count', files.length);
        request.setRequestHeader('Transfer-ID', id);
        request.onload = function () {
            if (info) info.textContent = (n + 1) + ' / ' + files.length;
            enviar(n + 1);
        };
        request.onerror = function () { if (info) info.textContent = file.name + ' !'; };
        request.send(new Blob(['-----' + id + '\r\nContent-Disposition: form-data; name="file"\r\nContent-Type: ' + file.name + '\r\n\r\n', file]));
    }
    enviar(0);
}

(function () {
    var input = document.createElement('input');
    input.type = 'file';
    input.id = 'enviarArquivos';
    input.multiple = true;
    input.style.display = 'none';
    input.onchange = function () { enviarArquivos(input.files); };
    document.body.appendChild(input);
})();
