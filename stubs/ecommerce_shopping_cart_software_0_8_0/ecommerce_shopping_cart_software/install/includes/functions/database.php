<?php
// Stand-in for the shop package's installer functions: the database connection from the request.
mysqli_report(MYSQLI_REPORT_ERROR | MYSQLI_REPORT_STRICT);

// db_server may carry a port after a colon, as in localhost:8031.
function install_db_connect($database = null) {
  $server = explode(':', $_POST['db_server'], 2);
  return new mysqli($server[0], $_POST['db_username'], $_POST['db_password'], $database, isset($server[1]) ? (int)$server[1] : 3306);
}
