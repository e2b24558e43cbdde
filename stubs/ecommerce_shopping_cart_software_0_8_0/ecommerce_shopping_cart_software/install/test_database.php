<?php
// Stand-in for the shop package's database test: connects, creates the database when it is missing.
require __DIR__ . '/includes/functions/database.php';
try {
  $db = install_db_connect();
  $db->query('CREATE DATABASE IF NOT EXISTS `' . str_replace('`', '``', $_POST['db_database']) . '`');
  echo 'successful';
} catch (mysqli_sql_exception $e) {
  echo $e->getMessage();
}
