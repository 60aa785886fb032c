// TorsaVel.Lib: style helpers.

function CStylesheet_backgroundImage(element, image)
{
	element.style.backgroundImage = 'url(' + image + ')';
}
