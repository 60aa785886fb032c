// TorsaVel.Lib: drags an absolutely placed element by a handle.

function CDrag_attach(handle, target)
{
	handle.addEventListener('mousedown', function (event)
	{
		var dx = event.clientX - target.offsetLeft, dy = event.clientY - target.offsetTop;
		function move(e)
		{
			target.style.position = 'absolute';
			target.style.left = (e.clientX - dx) + 'px';
			target.style.top = (e.clientY - dy) + 'px';
		}
		function drop()
		{
			document.removeEventListener('mousemove', move);
			document.removeEventListener('mouseup', drop);
		}
		document.addEventListener('mousemove', move);
		document.addEventListener('mouseup', drop);
		event.preventDefault();
	});
}
